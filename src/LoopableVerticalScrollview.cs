/*
 * Instantiates a vertical column of panels from a prefab under this object and reports which panel
 * lines up with the scrolled content. generateView stacks each copy above the previous one, stores
 * its negated position in pansPos, then moves the content rect and the two marker points;
 * FixedUpdate compares the content's anchored y with pansPos to set selectedPanID.
 */
using UnityEngine;

public class LoopableVerticalScrollView : MonoBehaviour
{
    [Header("Controllers")]
    public int panCount;
    [Range(0, 500)]
    public int panOffset;
    private GameObject[] instPans;
    private Vector3[] pansPos;


    [Header("Other Objects")]
    public GameObject panPrefab;
    public RectTransform contentRect;
    public RectTransform upperPoint;
    public RectTransform lowerPoint;

    Vector3 contentVector;
    public int selectedPanID;
    public int upperExcludedElement;
    public int lowerExcludedElement;
    public Camera mainCamera;

    private void Start()
    {
        generateView(panCount);
    }

    public void generateView(int count)
    {
        this.panCount = count;
        instPans = new GameObject[panCount];
        pansPos = new Vector3[panCount];
        Vector3 cVector;

        for (int index = 0; index < panCount; index++)
        {
            instPans[index] = Instantiate(panPrefab, this.transform, false);
            instPans[index].SetActive(true);
            // Panel 0 keeps the prefab's position and its pansPos entry stays zero.
            if (index != 0)
            {
                // Each panel sits one prefab height plus panOffset above the last: with height 100
                // and offset 20, the third panel is 240 above the first.
                instPans[index].transform.localPosition = new Vector2(instPans[index].transform.localPosition.x, instPans[index - 1].transform.localPosition.y + panPrefab.GetComponent<RectTransform>().sizeDelta.y + panOffset);
                pansPos[index] = -instPans[index].transform.localPosition;
                instPans[index].SetActive(true);
            }
        }

        cVector.x = contentRect.localPosition.x;
        // With the last panel at y 240 the content moves to -120, half the column height; a count
        // of zero throws here, since index -1 is read.
        cVector.y = Mathf.Clamp(-(instPans[panCount - 1].transform.localPosition.y / 2), -instPans[panCount-1].transform.localPosition.y, instPans[panCount - 1].transform.localPosition.y);
        cVector.z = contentRect.localPosition.z;
        contentRect.localPosition = cVector;

        upperPoint.localPosition = new Vector2(upperPoint.localPosition.x, Mathf.Abs(contentRect.localPosition.y) + 2 * panOffset);
        lowerPoint.localPosition = new Vector3(lowerPoint.localPosition.x, contentRect.localPosition.y - (2 * panOffset));
    }


    private void FixedUpdate()
    {
        // Only panels within 5 units are candidates; if none is that close, selectedPanID keeps
        // its last value.
        float nearestPos = 5;
        for (int i = 0; i < panCount; i++)
        {
            float distance = Mathf.Abs(contentRect.anchoredPosition.y - pansPos[i].y);
            if (distance < nearestPos)
            {
                nearestPos = distance;
                selectedPanID = i;
            }
        }
    }

    private void ClearOldElement()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same while this
        // loop runs.
        for (int i = 0; i < base.transform.childCount; i++)
        {
            Destroy(base.transform.GetChild(i).gameObject);
        }

    }
}
