/*
 * Stores filter strings and reports whether a text exactly equals one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterRow : MonoBehaviour {

	public string[] filter;
	//필터체크할 텍스트를 넘겨주면 된다.
	public void setFilterTexts(params string[] texts)
	{
        // Copies only filter.Length entries, so texts must be at least that long.
        for (int i = 0; i < filter.Length; i++)
        {
			filter [i] = texts [i];
        }
	}
	public bool testFilter(string text)
	{
        for (int i = 0; i < filter.Length; i++)
        {
			if (filter[i] == text)
				return true;
        }
		return false;
	}
}
