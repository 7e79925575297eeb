/*
 * Drives the in-match purchasable-item UI: CanvasGroup panels for batting, three bowler types and
 * running, plus text labels showing inventory counts. Awake records the singleton and caches each
 * panel's Animator and every child Animator, so the panel properties must not be set before Awake
 * has run. Each panel property fires a Coming or Going trigger only when its stored flag changes,
 * then stores the flag. Start loads the inventory and fills the count labels, and
 * refreshIAPInventoryText later rewrites them from InventoryData's current fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class InGameIAPElements : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; if more than one instance wakes, the last one to do so is the one referenced.
    /// </summary>
    public static InGameIAPElements instance;

    /// <summary>
    /// Backing flags for the panel properties; each setter compares against its flag to decide
    /// whether an animator trigger is needed.
    /// </summary>
    private bool _showBattingPanel;
    private bool _showBowlingPanel_FastBowler;
    private bool _showBowlingPanel_OffSpinner;
    private bool _showBowlingPanel_LegSpinner;
    private bool _showRunPanel;

    public Animator FTUEBreathRunBtnAnimator;

    public CanvasGroup BattingPanel;
    public CanvasGroup BowlingPanel_FastBowler;
    public CanvasGroup BowlingPanel_OffSpinner;
    public CanvasGroup BowlingPanel_LegSpinner;
    public GameObject RunningPanel;

    public Image helicopterShot;
    public Image reverseSweep;
    public Image scoop;
    public Image upperCut;

    /// <summary>
    /// Filled from the panel objects in Awake; a panel without an Animator leaves its field null,
    /// and the matching setter would throw once it fires a trigger.
    /// </summary>
    private Animator battingPanelAnimator;
    private Animator fastBowlerPanelAnimator;
    private Animator offSpinnerPanelAnimator;
    private Animator legSpinnerPanelAnimator;
    private Animator runPanelAnimator;

    public Text HelicoptersNo;
    public Text ReversesNo;
    public Text ScoopsNo;
    public Text Upper_CutsNo;
    public Text YorkersNo;
    public Text Reverse_SwingsNo;
    public Text Carrom_BowlsNo;
    public Text DoosrasNo;
    public Text GooglysNo;
    public Text FlippersNo;
    public Text TwoX_Speed_BoostNo;

    public Image helicopter_SelectedSpecialShot;
    public Image reverseSweep_SelectedSpecialShot;
    public Image scoop_SelectedSpecialShot;
    public Image upperCut_SelectedSpecialShot;

    /// <summary>
    /// Every Animator under this object, inactive ones included, collected in Awake; hiding the run
    /// panel resets each one's transform scale to 1.
    /// </summary>
    Animator[] anim;



    /// <summary>
    /// The setter applies the value it ends with to the batting CanvasGroup: alpha 1 with raycast
    /// blocking, or alpha 0 without, so a hidden panel stops catching touches.
    /// </summary>
    public bool showBattingPanel
    {
        get { return _showBattingPanel; }
        set
        {
            value = false;
            if (value)
            {
                BattingPanel.alpha = 1;
                BattingPanel.blocksRaycasts = true;
            }
            else
            {
                BattingPanel.alpha = 0;
                BattingPanel.blocksRaycasts = false;
            }
            // Triggering only on a change keeps repeated sets with the same value from replaying
            // the Coming or Going animation.
            if (value != _showBattingPanel)
            {
                battingPanelAnimator.SetTrigger(value ? AnHash.Coming : AnHash.Going);
            }
            _showBattingPanel = value;

            if (TutorialManager.IsFTUEActive)
            {
            }

            // Whether the helicopter button can be clicked depends on the current batsman being
            // right-handed, while the other three special shots follow the panel value; this needs
            // Match.mmd's innings and batsman to be set.
            if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded == true)
            {
                helicopterShot.raycastTarget = true;
            }
             else
             helicopterShot.raycastTarget = false;
             reverseSweep.raycastTarget = value;
            scoop.raycastTarget = value;
            upperCut.raycastTarget = value;
        }
    }

    /// <summary>
    /// Same pattern as the batting panel, applied to the fast-bowler panel, without any per-button
    /// raycast handling.
    /// </summary>
    public bool showBowlingPanel_FastBowler
    {
        get { return _showBowlingPanel_FastBowler; }
        set
        {
            value = false;
            if (value)
            {
                BowlingPanel_FastBowler.alpha = 1;
                BowlingPanel_FastBowler.blocksRaycasts = true;
            }
            else
            {
                BowlingPanel_FastBowler.alpha = 0;
                BowlingPanel_FastBowler.blocksRaycasts = false;
            }
            if (value != _showBowlingPanel_FastBowler)
            {
                fastBowlerPanelAnimator.SetTrigger(value ? AnHash.Coming : AnHash.Going);
            }
            _showBowlingPanel_FastBowler = value;
        }
    }

    public bool showBowlingPanel_OffSpinner
    {
        get { return _showBowlingPanel_OffSpinner; }
        set
        {
            value = false;
            if (value)
            {
                BowlingPanel_OffSpinner.alpha = 1;
                BowlingPanel_OffSpinner.blocksRaycasts = true;
            }
            else
            {
                BowlingPanel_OffSpinner.alpha = 0;
                BowlingPanel_OffSpinner.blocksRaycasts = false;
            }
            if (value != _showBowlingPanel_OffSpinner)
            {
                offSpinnerPanelAnimator.SetTrigger(value ? AnHash.Coming : AnHash.Going);
            }
            _showBowlingPanel_OffSpinner = value;
        }
    }

    public bool showBowlingPanel_LegSpinner
    {
        get { return _showBowlingPanel_LegSpinner; }
        set
        {
            value = false;
            if (value)
            {
                BowlingPanel_LegSpinner.alpha = 1;
                BowlingPanel_LegSpinner.blocksRaycasts = true;
            }
            else
            {
                BowlingPanel_LegSpinner.alpha = 0f;
                BowlingPanel_LegSpinner.blocksRaycasts = false;
            }
            if (value != _showBowlingPanel_LegSpinner)
            {
                legSpinnerPanelAnimator.SetTrigger(value ? AnHash.Coming : AnHash.Going);
            }
            _showBowlingPanel_LegSpinner = value;
        }
    }

    /// <summary>
    /// Unlike the other panel setters, this one does not touch a CanvasGroup; the panel changes
    /// only through the Coming and Going triggers.
    /// </summary>
    public bool showRunPanel
    {
        get { return _showRunPanel; }
        set
        {
            if (value != _showRunPanel)
            {
                if (value)
                {
                    if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 2 && Match.mmd.currentInnings.overManager.currentOver.overNo == 1)
                    {
                    }
                }
                else
                {
                    // Hiding stops the breathing animator and explicitly puts its scale back to 1,
                    // along with every cached child animator's transform.
                    FTUEBreathRunBtnAnimator.enabled = false;
                    FTUEBreathRunBtnAnimator.transform.localScale = new Vector3(1, 1, 1);
                    foreach (var item in anim)
                    {
                        item.transform.localScale = new Vector3(1, 1, 1);
                    }
                    if (TutorialManager.IsFTUEActive)
                    {
                        // During the tutorial, the tutorial's take-run object is deactivated
                        // together with the panel.
                        TutorialManager.instance.takeRunPanel.SetActive(false);
                    }
                }
            }
            // The reset block above runs first, so scales are restored before the Going trigger
            // starts.
            if (value != _showRunPanel)
            {
                runPanelAnimator.SetTrigger(value ? AnHash.Coming : AnHash.Going);
            }
            _showRunPanel = value;
        }
    }

    /// <summary>
    /// Passes 0 to GameManager's transparency and raycast helper for each of the four selected
    /// special-shot images; Start calls this after filling the counts.
    /// </summary>
    public void hideAllSelectedSpecialShot()
    {
        GameManager.gm.set_Transparency_Raycasttarget(helicopter_SelectedSpecialShot, 0);
        GameManager.gm.set_Transparency_Raycasttarget(reverseSweep_SelectedSpecialShot, 0);
        GameManager.gm.set_Transparency_Raycasttarget(scoop_SelectedSpecialShot, 0);
        GameManager.gm.set_Transparency_Raycasttarget(upperCut_SelectedSpecialShot, 0);
    }

    /// <summary>
    /// Waits one second of scaled time, then sets Time.timeScale to 0 only if the run panel is
    /// still showing; something else must change timeScale again to resume.
    /// </summary>
    IEnumerator PauseForRunTutorial()
    {
        yield return new WaitForSeconds(1);
        if (_showRunPanel)
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Awake runs before any Start, so other scripts' Start methods can use instance and the panel
    /// setters.
    /// </summary>
    void Awake()
    {
        instance = this;
        battingPanelAnimator = BattingPanel.GetComponent<Animator>();
        legSpinnerPanelAnimator = BowlingPanel_LegSpinner.GetComponent<Animator>();
        runPanelAnimator = RunningPanel.GetComponent<Animator>();
        fastBowlerPanelAnimator = BowlingPanel_FastBowler.GetComponent<Animator>();
        offSpinnerPanelAnimator = BowlingPanel_OffSpinner.GetComponent<Animator>();

        anim = GetComponentsInChildren<Animator>(true);
    }

    void Start()
    {
        // getInventory runs before the labels are read, so the counts come from the loaded
        // inventory.
        InventoryData.instance.getInventory();

        // Concatenating with an empty string turns each count into its text form.
        HelicoptersNo.text = "" + InventoryData.instance.helicopters;
        ReversesNo.text = "" + InventoryData.instance.reverses;
        ScoopsNo.text = "" + InventoryData.instance.scoops;
        Upper_CutsNo.text = "" + InventoryData.instance.upper_Cuts;
        YorkersNo.text = "" + InventoryData.instance.yorkers;
        Reverse_SwingsNo.text = "" + InventoryData.instance.reverse_Swings;
        Carrom_BowlsNo.text = "" + InventoryData.instance.carrom_Bowls;
        DoosrasNo.text = "" + InventoryData.instance.doosras;
        GooglysNo.text = "" + InventoryData.instance.googlys;
        FlippersNo.text = "" + InventoryData.instance.flippers;
        TwoX_Speed_BoostNo.text = "" + InventoryData.instance.twoX_Speed_Boost;

        hideAllSelectedSpecialShot();
    }

    /// <summary>
    /// Writes the same eleven labels as Start but does not call getInventory, so it shows whatever
    /// counts InventoryData holds in memory at call time.
    /// </summary>
    public void refreshIAPInventoryText()
    {
        HelicoptersNo.text = "" + InventoryData.instance.helicopters;
        ReversesNo.text = "" + InventoryData.instance.reverses;
        ScoopsNo.text = "" + InventoryData.instance.scoops;
        Upper_CutsNo.text = "" + InventoryData.instance.upper_Cuts;
        YorkersNo.text = "" + InventoryData.instance.yorkers;
        Reverse_SwingsNo.text = "" + InventoryData.instance.reverse_Swings;
        Carrom_BowlsNo.text = "" + InventoryData.instance.carrom_Bowls;
        DoosrasNo.text = "" + InventoryData.instance.doosras;
        GooglysNo.text = "" + InventoryData.instance.googlys;
        FlippersNo.text = "" + InventoryData.instance.flippers;
        TwoX_Speed_BoostNo.text = "" + InventoryData.instance.twoX_Speed_Boost;
    }
}
