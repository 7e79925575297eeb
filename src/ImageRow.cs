/*
 * Assigns each passed sprite to the Image slot at the same index; slots beyond the passed count
 * keep their sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRow : MonoBehaviour {

	public Image[] images;

	public void setImages(params Sprite[] images)
	{
        //images를 할당해준다
        for(int i=0;i<images.Length;i++)
        {
			this.images [i].sprite = images [i];
		}
	}
}
