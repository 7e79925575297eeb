// Stand-in for semusi's appICE analytics SDK: tagged events are recorded in appICE.Recorded and printed, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace semusi
{
    public static class appICE
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Recorded = new List<KeyValuePair<string, Dictionary<string, string>>>();

        public static void tagEvent(string eventName, Dictionary<string, string> data)
        {
            var copy = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
            Recorded.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, copy));
            Debug.Log("[appICE stand-in] event " + eventName + " (" + copy.Count + " values)");
        }
    }
}
