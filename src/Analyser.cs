/*
 * Loads the "data" text resource as JSON and, for the records in its "extraction" list, counts how
 * many have a segment Batting_Bowling value containing a mode string, grouped by segment
 * app_version, logging each tally. Start does the TEST tally inline with a dictionary, then
 * repeats it for TEST, FULLGAME and CHASETARGET through countAttributeGroupedBy. That method
 * splits slash-separated paths and walks each record with the recursive getField. count is a
 * separate total over a two-level path that also returns its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Analyser : MonoBehaviour
{
    public JSONObject firstMatchStart;
    public string pathOfJson;
    public string jsonText;
    void Start()
    {
		firstMatchStart = new JSONObject (((Resources.Load ("data", typeof(TextAsset)) as TextAsset)).ToString(), -2, false, false);
        Debug.Log("ffffffffffffff >" + firstMatchStart["extraction"]);
        var Test = new Dictionary<string, int>();
        // Contains is a substring test, so any Batting_Bowling value with "TEST" anywhere in it is
        // counted.
        firstMatchStart["extraction"].list.ForEach(job => {
            if (job["segment"]["Batting_Bowling"].str.Contains("TEST"))
            {
                var appVersion = job["segment"]["app_version"].str;
                // The first record for a version adds it with 1 and later ones increment it;
                // versions "1.2", "1.2", "1.3" give {"1.2": 2, "1.3": 1}.
                if (Test.ContainsKey(appVersion))
                {
                    Test[appVersion] = Test[appVersion] + 1;
                }else{
                    Test.Add(appVersion,1);
                }
            }
        });
        Test.Keys.ToList().ForEach(key=>{
            Debug.Log("FIRST_MATCH_TEST " + key + " : " + Test[key]);
        });        

        countAttributeGroupedBy(firstMatchStart["extraction"], "segment/Batting_Bowling", "TEST", "segment/app_version");
        countAttributeGroupedBy(firstMatchStart["extraction"], "segment/Batting_Bowling", "FULLGAME", "segment/app_version");
        countAttributeGroupedBy(firstMatchStart["extraction"], "segment/Batting_Bowling", "CHASETARGET", "segment/app_version");
    }

    public int count(JSONObject jList, string attributeValue, string attributePath1, string attributePath2 = "")
    {
        var val = 0;
        foreach (JSONObject jsonObject in jList.list)
        {
            // The nested value is checked for null before its str is read, so records missing the
            // path are skipped rather than counted.
            if (jsonObject[attributePath1][attributePath2] != null && jsonObject[attributePath1][attributePath2].str.Contains(attributeValue))
            {
                val++;
            }
        }

        Debug.Log("Attribute : " + attributePath1 + attributePath2  + "   val : " + val);
        return val;
    }

    public void countAttributeGroupedBy(JSONObject jList, string attributePath, string attributeName, string groupByPathString)
    {
        // Both '/' and '\' separate segments, so "segment/app_version" becomes ["segment",
        // "app_version"].
        string[] attribPath = attributePath.Split('/', '\\');
        string[] groupByPath = groupByPathString.Split('/', '\\');

        Dictionary<string, int> dict = new Dictionary<string, int>();
        // Reads the first record, so the list must not be empty.
        Debug.Log(" >kbhe" + getField(jList.list[0], attribPath).str);
        jList.list.ForEach(job =>
        {
            if (getField(job, attribPath).str.Contains(attributeName))
            {
                var grpKey = getField(job, groupByPath).str;
                if (dict.ContainsKey(grpKey))
                {
                    dict[grpKey] = dict[grpKey] + 1;
                }
                else
                {
                    dict.Add(grpKey, 1);
                }
            }
        });
        dict.Keys.ToList().ForEach(key =>
        {
            Debug.Log(" " + attributePath + " > " + key + " : " + dict[key]);
        });
    }

    // get nested values from a object using path
    public JSONObject getField(JSONObject jo, string[] path, int i = 0)
    {
        // Each call consumes one path segment and the last one is returned directly; for
        // ["segment", "app_version"], i=0 takes "segment", then i=1 returns its "app_version"
        // field. An empty path indexes path[0] and throws.
        if (i == path.Length - 1)
        {
            return jo.GetField(path[i]);
        }
        else
        {
            var to = jo.GetField(path[i]);
            i = i + 1;
            return getField(to, path, i);
        }
    }
}
