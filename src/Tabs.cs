using UnityEngine;
using UnityEngine.UI;

public class Tabs : MonoBehaviour {

	public Image[] images;
	public Text[] texts;
	public Sprite onSpr;//탭이 눌렸을 경우에 바뀔 스프라이트
	public Sprite offSpr;//탭이 선택되지 않았을 경우의 스프라이트


	public void setText(int i,string text)
	{
		texts [i].text = text;
	}

	//이 탭이 눌렸을 경우에 이 비헤이비어가 호출되어 스프라이트를 바꾼다.
	public void Tapped(int i)
	{
		// Resets all tabs first so only the chosen one shows the on sprite.
		for (int j = 0; j < this.images.Length; j++) {
			images [j].sprite = offSpr;
			}
		images[i].sprite = onSpr;
		// Moves the chosen tab last so it draws above its neighbours.
		this.images [i].transform.SetAsLastSibling ();
	}
}
