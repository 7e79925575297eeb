/*
 * Drives a row of Image buttons as a single-choice selector. setLayout shows the first childCount
 * entries of clickableObjects, hides the rest and wires each button to ButtonClick with its own
 * index. ButtonClick plays a press sound, gives every image spriteOff and the clicked one
 * spriteOn, and can recolor text and images. It then raises onSelectedEvent and the callback
 * passed to setLayout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HorizontalButtonsLayout : MonoBehaviour {
	public Sprite spriteOff;
	public Sprite spriteOn;
	public Sprite spriteDisable;
	public List<Image> clickableObjects = new List<Image>();
	/// <summary>
	/// Number of buttons shown by the last setLayout call; entries past it are hidden.
	/// </summary>
	public int childCount;

	public UnityAction<int> onSelectedAction = null;
	public UnityEvent onSelectedEvent;

    [Header("Colors")]
    public Color32 selectedTextClr;
    public Color32 deselectedTextClr;
    public Color32 selectedImageColor;
    public Color32 deselectedImageColor;

    /// <summary>
    /// When reflectChild is true, ButtonClick also swaps text and image colors between the selected
    /// and deselected values.
    /// </summary>
    [Header("Boolean")]
    public bool reflectChild = false;

    public void setLayout(int childCount, UnityAction<int> onSelected)
    {
        this.childCount = childCount;
        onSelectedAction = onSelected;
        for (int i = 0; i < clickableObjects.Count; i++)
        {
            if (i < childCount)
            {
                clickableObjects[i].gameObject.SetActive(true);
                clickableObjects[i].gameObject.GetComponent<Button>().interactable = true;
                Button btn = clickableObjects[i].gameObject.GetComponent<Button>();
                // Removing old listeners keeps repeated setLayout calls from stacking several
                // clicks on one button.
                btn.onClick.RemoveAllListeners();
                // A fresh copy per iteration; a lambda capturing i itself would see the loop's
                // final value.
                int tempInt = i;
                btn.onClick.AddListener(() => ButtonClick(tempInt));
            }
            else
            {
                clickableObjects[i].gameObject.SetActive(false);
            }
        }
    }
    public void enableItemSelection()
    {
        foreach (Image img in clickableObjects)
        {
            MyDebug._log("enable interactable");
            // Restores interactability only; sprites set by disableItemSelection stay as they are.
            img.GetComponent<Button>().interactable = true;
        }
    }
    public void disableItemSelection()
    {
        foreach (Image img in clickableObjects)
        {
            // With no spriteDisable assigned, buttons stay interactable and unchanged.
            if (spriteDisable != null)
            {
                img.sprite = spriteDisable;
                img.gameObject.GetComponent<Button>().interactable = false;
            }
        }
    }
    
	public void setText(int index,string text)
    {
		clickableObjects[index].GetComponentInChildren<Text> ().text = text;
    }

    public void ButtonClick(int value)
    {
        if(Settings.instance != null)
        {
            if (Settings.instance.battingControlImages.activeSelf)
            {
                Settings.instance.MangeBattingUI();
            }
        }

        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        // Resetting every sprite first leaves only the clicked button showing spriteOn.
        foreach (Image img in clickableObjects)
        {
            img.sprite = spriteOff;
        }
        if (reflectChild)
        {
            for (int i = 0; i < clickableObjects.Count; i++)
            {
                clickableObjects[i].GetComponentInChildren<Text>().color = deselectedTextClr;
                clickableObjects[i].color = deselectedImageColor;
            }

            // value must be a valid index into clickableObjects.
            clickableObjects[value].GetComponentInChildren<Text>().color = selectedTextClr;
            clickableObjects[value].color = selectedImageColor;

            Debug.Log("clickableObjects[value].color" + clickableObjects[value].color);
        }


        clickableObjects[value].sprite = spriteOn;
        if (onSelectedEvent != null)
        {
            onSelectedEvent.Invoke();
        }
        if (onSelectedAction.GetInvocationList().Length != 0)
        {
            onSelectedAction(value);
        }
    }
}
