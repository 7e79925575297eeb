using UnityEngine;

public class Table : MonoBehaviour {

	public Row [] rows;
	public TextRow[] texts;
	public ImageRow[] images;
	//Table 의 인덱스에 해당하는 텍스트 셋팅
	public void setTexts(int rowIndex,params string[] texts)
	{
		// The row index must be valid for the texts array, which is indexed apart from rows.
		this.texts [rowIndex].setTexts (texts);
	}
	//Table 의 인덱스에 해당하는 이미지 셋팅
	public void setImages(int rowIndex, params Sprite[] images)
	{
		this.images[rowIndex].setImages(images);
	}
}
