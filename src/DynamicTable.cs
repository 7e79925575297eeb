/*
 * Builds a list view by cloning a hidden template row under a parent and collecting each clone's
 * text, image, button and filter parts, so that a row can be filled by its index. Call
 * instantiateElements before any set method, because the setters index the lists it fills. An
 * index reaches the same clone in every list only while each clone has all four parts, since
 * addChild skips null parts. destroyElements empties the part lists and removes the clones.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicTable : MonoBehaviour {

	public DynamicRow itemN1;//이줄의 오브젝트를 복사본을 이용해 노드에 그리다
	public Transform parent; // 그려지는 부모 노드
	public List<DynamicRow> dynamicRow; // 복사되는 로우
	public List<TextRow> texts;//텍스트
	public List<ImageRow> images;//이미지
	public List<ButtonRow> buttonRow;//버튼
	public List<FilterRow> filterRow;//필터

	public void setTexts(int rowIndex,params string[] texts)
	{
		this.texts[rowIndex].setTexts(texts);
	}
	public void setImages(int rowIndex, params Sprite[] images)
	{
		this.images[rowIndex].setImages(images);
	}
	public void setButtonRow(int rowIndex, params UnityEngine.Events.UnityAction[] listeners)
	{
		this.buttonRow[rowIndex].setListeners(listeners);
	}
	public void setFilterRow(int rowIndex, params string[] filterTexts)
	{
		this.filterRow[rowIndex].setFilterTexts(filterTexts);
	}

	public void addChilds(List<TextRow> texts, List<ImageRow> images, List<ButtonRow> buttonRow, List<FilterRow> filterRow)
	{
		if (texts != null)
			this.texts.AddRange(texts);
		if (images != null)
			this.images.AddRange(images);
		if (buttonRow != null)
			this.buttonRow.AddRange(buttonRow);
		if (filterRow != null)
			this.filterRow.AddRange(filterRow);
	}
	public void addChild(TextRow textRow, ImageRow imageRow, ButtonRow buttonRow,FilterRow filterRow)
	{
		if(textRow != null)
			this.texts.Add(textRow);
		if (imageRow != null)
			this.images.Add(imageRow);
		if (buttonRow != null)
			this.buttonRow.Add(buttonRow);
		if (filterRow != null)
			this.filterRow.Add(filterRow);
	}

	public void clearAll()
	{
		this.texts.Clear();
		this.images.Clear();
		this.buttonRow.Clear();
		this.filterRow.Clear();
	}

	public void destroyElements()// 리스트 뷰에 생성된 모든 로우를 삭제
	{
		clearAll();

        for (int i = 0; i < this.dynamicRow.Count; i++)
        {
			Destroy(this.dynamicRow[i].gameObject);
			DestroyImmediate(this.dynamicRow [i]);
        }
		this.dynamicRow.Clear();
	}
	public void instantiateElements(int count)//리스트 뷰에 로우를 count만큼 증식
	{
		// Reserves room for eight transforms per row, e.g. 80 for 10 rows, so adding the clones
		// does not keep regrowing the hierarchy.
		parent.hierarchyCapacity = count * 8;
		clearAll();
		// This only drops the references, so clones from an earlier call stay in the scene unless
		// destroyElements ran first.
		dynamicRow.Clear();
		itemN1.gameObject.SetActive (false);//원본노드는 꺼둔다.

		for (int i = 0; i < count; i++)//count만큼 복사본을 만든다
		{
			DynamicRow item  = Instantiate (itemN1.transform, parent).GetComponent<DynamicRow> ();
			item.gameObject.name = "dn : " + i;
			// Clones copy the template's inactive state, so each one is switched on here.
			item.gameObject.SetActive (true);
			dynamicRow.Add (item);
			this.addChild (item.textRow, item.imageRow, item.buttonRow, item.filterRow);
		}
	}
}
