/*
 * Places markers for a fielding arrangement on two UI maps, a radar and a field selector, and lets
 * the player step through arrangements. Positions come from FieldManagerMainMenu.fm, whose Awake
 * must run before Start here. Each fielder's local x and z are scaled from a 75 by 75 ground into
 * map sizes read from children 11 and 12 of each origin. Both panels start hidden; showFieldRadar
 * reveals them and hideFieldRadar hides them again.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;
using UnityEngine.Events;

public class FieldViewMainMenu : MonoBehaviour
{

    public static FieldViewMainMenu instance;
    public int arrangementIndex;
    /// <summary>
    /// While set, the previous and next buttons keep the current index but still redraw it.
    /// </summary>
    bool _isFieldChangingLocked;
    public bool isFieldChangingLocked {
        set
        {
            _isFieldChangingLocked = value;
        }
        get
        {
            return _isFieldChangingLocked;
        }
    }

    public CanvasGroup radarRootCanvasG;
    public CanvasGroup fldSelectorPanelCanvasG;


    public GameObject radarOrigin;
    public GameObject fldSelectorOrigin;
    public GameObject fieldName;

    public GameObject allButtons;

    public float screenW;
    public float screenH;
    public Vector2 groundSize;

    Transform radarTransform;
    Transform fldSelectorTransform;

    public RectTransform[] childRectTransforms;
    public RectTransform[] fldSelectorChildRectTransforms;

    public Vector2 radarSize;
    public Vector2 fldRadarSize;
    public float radarSizeByGroundSizeX;
    public float radarSizeByGroundSizeY;
    public float fldSelectorSizeByGroundSizeX;
    public float fldSelectorSizeByGroundSizeY;

    public Vector3 temp;

    void Awake()
    {

        instance = this;
        radarTransform = radarOrigin.transform;

        // Caches the first 16 children of each origin as markers, so each origin needs at least 16
        // children.
        childRectTransforms = new RectTransform[16];
        for (int i = 0; i < 16; i++)
        {
            childRectTransforms[i] = radarTransform.GetChild(i).GetComponent<RectTransform>();
        }

        fldSelectorTransform = fldSelectorOrigin.transform;

        fldSelectorChildRectTransforms = new RectTransform[16];
        for (int i = 0; i < 16; i++)
        {
            fldSelectorChildRectTransforms[i] = fldSelectorTransform.GetChild(i).GetComponent<RectTransform>();
        }


    }

    void Start()
    {

        // Begins on the manager's active arrangement, which is index 9 after its Awake.
        arrangementIndex = FieldManagerMainMenu.fm.activeIndex;

        screenH = Screen.height;
        screenW = Screen.width;
        fieldName.SetActive(true);
        groundSize = new Vector2(75, 75);
        PlayerPrefs.SetString("Pre_Field_Arr", "");

        updatePlayerPos_();
        setFielderPositions(FieldManagerMainMenu.fm.activeIndex);
        //when game starts initially the radar and selector should be invisible
        radarRootCanvasG.blocksRaycasts = false;
        radarRootCanvasG.alpha = 0;

        fldSelectorPanelCanvasG.blocksRaycasts = false;
        fldSelectorPanelCanvasG.alpha = 0;
        fldSelectorOrigin.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = false;

        allButtons.SetActive(false);

    }

    //THis Function activates the field radar and selector panels i.e Alpha=1
    public void showFieldRadar(int index)
    {
        // Stores the index so the step buttons start from it and hideFieldRadar can pass it on.
        arrangementIndex = index;
        setFielderPositions(arrangementIndex);

        allButtons.SetActive(true);

        radarRootCanvasG.blocksRaycasts = true;
        radarRootCanvasG.alpha = 1;

        fldSelectorPanelCanvasG.blocksRaycasts = true;
        fldSelectorPanelCanvasG.alpha = 1;

    }
    //This function activates both the field radar and selector panel off i.e make Alpha=0
    public void hideFieldRadar()
    {
        radarRootCanvasG.blocksRaycasts = false;
        radarRootCanvasG.alpha = 0;

        fldSelectorPanelCanvasG.blocksRaycasts = false;
        fldSelectorPanelCanvasG.alpha = 0;
        fldSelectorOrigin.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = false;

        allButtons.SetActive(false);
        if (TeamStrategyScreen.instance != null)
        {
            // The chosen index becomes the selected bowler's field plan only when a strategy
            // screen exists.
            TeamStrategyScreen.instance.selectedBowler.setFieldPLan(arrangementIndex);

        }
    }

    public void updatePlayerPos_()
    {
        // Sizes are refreshed only when the radar alpha exceeds 0.9; otherwise radarSize and
        // fldRadarSize keep their earlier or serialized values. Start calls this before it sets
        // the alpha to 0.
        if (radarRootCanvasG.alpha > 0.9f)
        {
            // The x of child 11 and the y of child 12 act as the map width and height used for
            // scaling.
            radarSize = new Vector2(radarTransform.GetChild(11).localPosition.x, radarTransform.GetChild(12).localPosition.y);

            radarSizeByGroundSizeX = radarSize.x / groundSize.x;

            radarSizeByGroundSizeY = radarSize.y / groundSize.y;

            fldRadarSize = new Vector2(fldSelectorTransform.GetChild(11).localPosition.x, fldSelectorTransform.GetChild(12).localPosition.y);

            fldSelectorSizeByGroundSizeX = fldRadarSize.x / groundSize.x;

            fldSelectorSizeByGroundSizeY = fldRadarSize.y / groundSize.y;
            temp = FieldManagerMainMenu.fm.fieldArrangements[9].fieldPositions[0].position;


        }
    }
    public void changeFieldPre_()
    {
        if (!isFieldChangingLocked)
        {
            // Steps back with wraparound over the range 0 to Length - 16. Example: with 26
            // arrangements the range is 0 to 10, so 0 goes to 10.
            arrangementIndex = arrangementIndex > 0 ? arrangementIndex - 1 : FieldManagerMainMenu.fm.fieldArrangements.Length - 16;
        }

        setFielderPositions(arrangementIndex);
    }
    public void changeFieldNext_()
    {
        if (!isFieldChangingLocked)
        {
            // Steps forward over the same range: with 26 arrangements, 4 goes to 5 and 10 goes to
            // 0.
            arrangementIndex = arrangementIndex < FieldManagerMainMenu.fm.fieldArrangements.Length - 16 ? arrangementIndex + 1 : 0;
        }
        setFielderPositions(arrangementIndex);
    }



    void setFielderPositions(int argIndex)
    {
        // Marker i mirrors fieldPositions[i], so each arrangement must have at most 16 positions.
        for (int i = 0; i < FieldManagerMainMenu.fm.fieldArrangements[argIndex].fieldPositions.Length; i++)
        {
            temp = FieldManagerMainMenu.fm.fieldArrangements[argIndex].fieldPositions[i].transform.localPosition;
            // Example: local x 30 with radarSize.x 150 and ground 75 gives 30 × 150 / 75 = 60; z
            // maps to the map's y the same way.
            float f2 = temp.x * radarSize.x / groundSize.x;
            float f3 = temp.z * radarSize.y / groundSize.y;
            childRectTransforms[i].localPosition = new Vector2(f2, f3);

            fieldName.GetComponent<Text>().text = FieldManagerMainMenu.fm.fieldArrangements[argIndex].arrangementName ?? "";



        }
        // Same mapping again for the selector map, using fldRadarSize.
        for (int i = 0; i < FieldManagerMainMenu.fm.fieldArrangements[argIndex].fieldPositions.Length; i++)
        {
            temp = FieldManagerMainMenu.fm.fieldArrangements[argIndex].fieldPositions[i].transform.localPosition;
            float x = temp.x * fldRadarSize.x / groundSize.x;
            float z = temp.z * fldRadarSize.y / groundSize.y;
            fldSelectorChildRectTransforms[i].localPosition = new Vector2(x, z);

            fieldName.GetComponent<Text>().text = FieldManagerMainMenu.fm.fieldArrangements[argIndex].arrangementName ?? "";


        }
    }
}
