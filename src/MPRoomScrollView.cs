/*
 * Lays out one room card per room config in a horizontal scroll row. Card instances are pooled in
 * items, so repeated population reuses them. A separate single card is built under the FTUE
 * parent. handleScrollView adjusts spacing and padding before the cards are filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MPRoomScrollView : MonoBehaviour
{
    public static MPRoomScrollView instance;
    public GameObject mpRoomItem;
    public int noOfItems = 10;
    public HorizontalLayoutGroup horizontalLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;
    public bool isCachedConfig = false;

    [Header("FTUE Elements")]
    public GameObject ftueBG;
    public Transform ftueParent;

    public List<MPRoomItems> items = new List<MPRoomItems>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reuses existing room items and instantiates only when the list is shorter than the configs.
    /// Items beyond the new count are hidden.
    /// </summary>
    public void InitAndPopulateMPRoomItems(List<Config> roomConfigs,bool isCached)
    {
        handleScrollView(roomConfigs.Count);

        isCachedConfig = isCached;
        for (int i = 0; i < roomConfigs.Count; i++)
        {
            // i + 1 > items.Count holds only when i equals items.Count, so the pool grows by one
            // card per missing slot. With 2 pooled cards and 4 configs, cards are created at i = 2
            // and i = 3.
            if (i + 1 > items.Count)
            {
                Debug.Log("Instantiate " + i);
                GameObject go = Instantiate(mpRoomItem, horizontalLayout.transform);
                MPRoomItems temp = go.GetComponent<MPRoomItems>();
                items.Add(temp);
            }
            Debug.Log("SetData " + i);
            items[i].gameObject.SetActive(true);
            items[i].SetData(roomConfigs[i]);
        }
        for (int i = roomConfigs.Count; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the FTUE card from allConfigs[0], which must be non-empty. Unity applies Destroy at
    /// the end of the frame, so the old cards remain under ftueParent until then.
    /// </summary>
    public void InitializeFtueItem()
    {
        Debug.LogError("InitializeFtueItem");
        MPRoomItems[] mpRItems = ftueParent.GetComponentsInChildren<MPRoomItems>();
        if (mpRItems.Length != 0)
        {
            for (int i = 0; i < mpRItems.Length; i++)
            {
                Destroy(mpRItems[i].gameObject);
            }
        }
        mpRItems = null;

        GameObject go = Instantiate(mpRoomItem, ftueParent);
        MPRoomItems temp = go.GetComponent<MPRoomItems>();
        temp.SetData(MPTournamentRoomConfig.instance.allConfigs[0]);
    }

    /// <summary>
    /// Only counts of 1 and 2 change the layout. A count of 0 or more than 2 keeps the previous
    /// spacing and padding, so going from 1 config to 3 keeps the single-card left padding of 330.
    /// </summary>
    private void handleScrollView(int count)
    {
        if(count > 2)
        {
            return;
        }

        if(count == 1)
        {
            horizontalLayout.spacing = 0;
            horizontalLayout.padding.left = 330;
            return;
        }

        if(count == 2)
        {
            horizontalLayout.spacing = 300;
            horizontalLayout.padding.left = 180;
        }
    }
}
