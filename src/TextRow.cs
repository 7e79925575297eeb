/*
 * Writes each passed string into the Text slot at the same index; slots that get no string keep
 * their text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRow : MonoBehaviour {

	public Text[] texts;

	public void setTexts(params string[] texts)
	{
		//텍스트를 할당해준다.
        for (int i = 0; i < texts.Length; i++)
        {
			this.texts [i].text = texts [i];
		}
	}
}
