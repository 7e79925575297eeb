/*
 * Builds a vertical list of prefab panels under this content rect and snaps the scroll to the
 * nearest one. generateView clears old children, stacks count new panels upward and stores each
 * one's negated position as its snap target. onScroll runs every Update. It picks the panel whose
 * target lies within 5 units of the content position, grows it and shrinks the others, and when
 * not dragging and slower than 200 eases the content onto that target, firing onHighlightAction
 * when the choice changes. Scrolling sets the drag flag, and the up and down buttons nudge the
 * content 35 units and report the selection through onSelectedAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class SnappScrollingVertical : MonoBehaviour
{
    [Header("Controllers")]
    [Range(1, 50)]
    public int panCount;
    [Range(0, 500)]
    public int panOffset;
    [Range(0, 20)]
    public float snapSpeed;
    [Range(0, 10)]
    public float scaleOffset;
    [Range(1, 40)]
    public float scaleSpeed;

    [Header("Other Objects")]
    public GameObject panPrefab;
    public ScrollRect scrollRect;

    public static SnappScrollingVertical instance;

    private GameObject[] instPans;
    /// <summary>
    /// Snap target per panel, the negated panel position; index 0 is never set and stays zero.
    /// </summary>
    private Vector2[] pansPos;
    private Vector2[] pansScale;

    private RectTransform contentRect;
    private Vector2 contentVector;

    public int selectedPanID;
    private bool isScrolling;

    public UnityAction<int> onSelectedAction = null;
    public UnityAction<int> onHighlightAction = null;

    float scaleX;
    float scaleXX;
    float scaleY;
    float scaleYY;
    /// <summary>
    /// Starts at 0, so the highlight callback first fires when the selection moves off panel 0.
    /// </summary>
    int lastSelected;

    public GameObject[] getScrollItems()
    {
        return instPans;
    }

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        
    }

    public void generateView(int count, UnityAction<int> onSelectedAction, UnityAction<int> onHighlightAction)
    {

        ClearOldElement();
        panCount = count;
        contentRect = GetComponent<RectTransform>();
        contentRect.transform.localPosition = Vector3.zero;

        instPans = new GameObject[panCount];
        pansPos = new Vector2[panCount];
        pansScale = new Vector2[panCount];

        for (int i = 0; i < panCount; i++)
        {
            instPans[i] = Instantiate(panPrefab, transform, false);

            if (i != 0)
            {
                // Each panel sits one prefab height plus panOffset minus 50 above the previous
                // one. Example: height 100 and panOffset 20 give a step of 70, so with panel 0 at
                // 0, panel 1 is at 70 and its target is -70.
                instPans[i].transform.localPosition = new Vector2(instPans[i].transform.localPosition.x, instPans[i - 1].transform.localPosition.y + panPrefab.GetComponent<RectTransform>().sizeDelta.y + panOffset - 50);
                pansPos[i] = -instPans[i].transform.localPosition;
            }
        }
        this.onSelectedAction = onSelectedAction;
        this.onHighlightAction = onHighlightAction;
    }
    private void Update()
    {
        onScroll();
    }

    public void onScroll()
    {
        // Past the first or last target while not dragging, inertia is switched off.
        if ((contentRect.anchoredPosition.y >= pansPos[0].y && !isScrolling) || (contentRect.anchoredPosition.y <= pansPos[pansPos.Length - 1].y && !isScrolling))
        {
            scrollRect.inertia = false;
        }

        // Starting at 5 means a panel is chosen only when the content lies within 5 units of its
        // target; otherwise selectedPanID keeps its last value.
        float nearestPos = 5;
        float distance;

        for (int i = 0; i < panCount; i++)
        {
            distance = Mathf.Abs(contentRect.anchoredPosition.y - pansPos[i].y);
            if (distance < nearestPos)
            {
                nearestPos = distance;
                selectedPanID = i;
            }

            if (i == selectedPanID)
            {
                // Both targets read localScale.x and step up by half of scaleOffset, capped at
                // 1.3, so the selected panel keeps growing toward 1.3.
                scaleX = Mathf.Clamp(instPans[i].transform.localScale.x + scaleOffset / 2, 0.5f, 1.3f);
                scaleY = Mathf.Clamp(instPans[i].transform.localScale.x + scaleOffset / 2, 0.5f, 1.3f);
                // SmoothStep clamps t and eases it as 3t² - 2t³. With scaleSpeed 10 and
                // fixedDeltaTime 0.02, t is 0.2, and each frame covers 0.104 of the gap.
                pansScale[i].x = Mathf.SmoothStep(instPans[i].transform.localScale.x, scaleX, scaleSpeed * Time.fixedDeltaTime);
                pansScale[i].y = Mathf.SmoothStep(instPans[i].transform.localScale.y, scaleY, scaleSpeed * Time.fixedDeltaTime);
                instPans[i].transform.localScale = pansScale[i];
            }
            else
            {
                // Other panels ease toward scaleOffset kept within 0.5 to 1; a scaleOffset of 0.8
                // gives 0.8.
                scaleXX = Mathf.Clamp(scaleOffset, 0.5f, 1f);
                scaleYY = Mathf.Clamp(scaleOffset, 0.5f, 1f);
                pansScale[i].x = Mathf.SmoothStep(instPans[i].transform.localScale.x, scaleXX, scaleSpeed * Time.fixedDeltaTime);
                pansScale[i].y = Mathf.SmoothStep(instPans[i].transform.localScale.y, scaleYY, scaleSpeed * Time.fixedDeltaTime);
                instPans[i].transform.localScale = pansScale[i];
            }
        }

        float scrollVelocity = Mathf.Abs(scrollRect.velocity.y);
        if (scrollVelocity < 200 && !isScrolling) scrollRect.inertia = false;

        // While dragging, or when moving faster than 200, the content is left alone and no
        // highlight fires.
        if (isScrolling || scrollVelocity > 200) return;

        // Uses the same eased step as the scaling, moving the content part of the way to the
        // selected target each frame.
        contentVector.y = Mathf.SmoothStep(contentRect.anchoredPosition.y, pansPos[selectedPanID].y, snapSpeed * Time.fixedDeltaTime);
        contentRect.anchoredPosition = contentVector;

        if(lastSelected != selectedPanID)
        {
            highLightIDCallback();
            lastSelected = selectedPanID;
        }
    }

    ///when item is changing from one element to another ( not yet selected )
    public void highLightIDCallback()
    {
        if (onHighlightAction.GetInvocationList().Length != 0)
        {
            onHighlightAction(selectedPanID);
        }
    }

    ///when center item is selected ( when scrolling ended )
    public void selectedIDCallback()
    {
        // Reports the current selectedPanID, which the button methods read right after calling
        // onScroll.
        if (onSelectedAction.GetInvocationList().Length != 0)
        {
            onSelectedAction(selectedPanID);
        }
    }

    #region Public Methods

    public void scrollUpBtn()
    {
        // A 35 unit nudge changes the selection only if it lands within 5 units of a target;
        // otherwise the old index is reported.
        contentRect.localPosition = (new Vector2(contentRect.localPosition.x, contentRect.localPosition.y + 35));
        onScroll();
        selectedIDCallback();


    }
    public void scrollDownBtn()
    {
        contentRect.localPosition = (new Vector2(contentRect.localPosition.x, contentRect.localPosition.y - 35));

        onScroll();
        selectedIDCallback();
    }
    public void resetContentRect()
    {
        contentRect.transform.localPosition = Vector3.zero;
    }
    public void Scrolling(bool scroll)
    {
        // A drag in progress suspends snapping, and starting one turns inertia back on.
        isScrolling = scroll;
        if (scroll) scrollRect.inertia = true;
    }
    public void ClearOldElement()
    {
        // Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
        // runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
    #endregion

    public void tempAdjustments()
    {
        // Nudges the content 1 unit down, then recomputes and reports the selection.
        contentRect.localPosition = new Vector2(contentRect.localPosition.x, contentRect.localPosition.y - 1f);
        onScroll();
        selectedIDCallback();
    }
}
