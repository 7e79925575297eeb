/*
 * Runs a first-time tutorial across the team selector, team strategy, dashboard, room list and
 * fixture screens by lifting one UI element at a time out of its place, showing a dimming backdrop
 * and a popup hint. Most steps come in pairs: a show method stores the element's current parent in
 * a myParentTransform field on that screen's singleton and reparents the element under an FTUE
 * holder, and the matching done method puts it back and hides the popup. Every step method first
 * checks IsFTUE, which combines two TestingManager flags with a value kept in PlayerPrefs, so
 * outside the tutorial the steps do nothing. fixturePlayBtnClicked ends the tutorial by storing
 * false there.
 */
using UnityEngine;
using UnityEngine.UI;

public class MpMainMenuFTUE : MonoBehaviour
{

    /// <summary>
    /// Static handle assigned in Awake; if more than one instance loads, the last Awake to run
    /// wins.
    /// </summary>
    public static MpMainMenuFTUE instance;

    public bool mpTSBatsman_OnlyOnce;


    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        instance = this;

        // Reading IsFTUE here dereferences TestingManager.instance, so that singleton must already
        // exist when this Awake runs.
        Debug.LogError("MpMainMenuFTUE : Awake() : MpMainMenuFTUE.instance.IsFTUE " + MpMainMenuFTUE.instance.IsFTUE);
    }

    /// <summary>
    /// The getter gives the saved value only when makeMPMainMenuTutorialActive is on. That flag is
    /// checked first, so if both flags are on the saved value still decides.
    /// </summary>
    public bool IsFTUE
    {
        get
        {
            MyDebug._logError("MpMainMenuFTUE : IsFTUE() : get : GetString ", PlayerPrefs.GetString("IsMPMainMenuFTUE", "True"));

            if (TestingManager.instance.makeMPMainMenuTutorialActive)
            {
                MyDebug._logError("MpMainMenuFTUE : IsFTUE() : get : makeMPMainMenuTutorialActive ");
                // With no saved key the default "True" applies, so a first run is in the tutorial;
                // after the setter stores "False" this returns false.
                return PlayerPrefs.GetString("IsMPMainMenuFTUE", "True") == "True";
            }
            else if (TestingManager.instance.makeMPMainMenuTutorialAlwaysActive)
            {
                // Reached only when the first flag is off; the saved value is ignored, so setting
                // IsFTUE to false does not end the tutorial in this mode.
                MyDebug._logError("MpMainMenuFTUE : IsFTUE() : get : makeTutorialAlwaysActive ");
                return true;
            }
            else
            {
                MyDebug._logError("MpMainMenuFTUE : IsFTUE() : get : else ");
                // With both flags off no step runs, whatever is saved.
                return false;
            }
        }

        set
        {
            MyDebug._logError("MpMainMenuFTUE: IsFTUE: set: ", value);
            // bool.ToString() gives "True" or "False", the exact text the getter compares with.
            PlayerPrefs.SetString("IsMPMainMenuFTUE", value.ToString());
            MyDebug._logError("MpMainMenuFTUE : IsFTUE() : set : GetString ", PlayerPrefs.GetString("IsMPMainMenuFTUE", "True"));
        }
    }

    void startFTUE()
    {
    }

    public void showEditTeam()
    {
        // Saving the parent before moving is required because editTeamDone restores from
        // myParentTransform. Passing true to SetParent keeps editNameGO at the same world position
        // under ftueParentRight.
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);

            InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform = InstantiateMpTeamSelector.instance.InstantiatePrefab().editNameGO.transform.parent;
            InstantiateMpTeamSelector.instance.InstantiatePrefab().editNameGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);
            CustomPopUp.instance.show(205, 50, -110, 130, "ENTER YOUR DREAM TEAM NAME.");
        }

    }

    public void editTeamDone()
    {
        // Reparents to whatever myParentTransform holds now. showSelectLogo and showSelectPlayers
        // overwrite that same field, so neither should run between showEditTeam and this call.
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
            InstantiateMpTeamSelector.instance.InstantiatePrefab().editNameGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
            CustomPopUp.instance.hide();
        }
    }

    public void showSelectLogo()
    {
        Debug.LogError("MpMainMenuFTUE : showSelectLogo() 1");
        if (IsFTUE)
        {
            Debug.LogError("MpMainMenuFTUE : showSelectLogo() 2");

            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);

            InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform = InstantiateMpTeamSelector.instance.InstantiatePrefab().editLogoGO.transform.parent;
            InstantiateMpTeamSelector.instance.InstantiatePrefab().editLogoGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);
            CustomPopUp.instance.show(240, 50, 120, 130, "PICK A LOGO FOR YOUR DREAM TEAM.");
        }
    }

    public void logoSelectionDone()
    {
        // Mirror of showSelectLogo, returning editLogoGO through the shared myParentTransform
        // slot.
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
            InstantiateMpTeamSelector.instance.InstantiatePrefab().editLogoGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
            CustomPopUp.instance.hide();
        }
    }

    public void showSelectPlayers()
    {
        // Opens two highlights at once: selectPlayerGO goes to the left holder through
        // myParentTransform, and showAutoSelectPlayers moves autoSelectGO using the separate
        // myParentTransform2, so the first saved parent is kept.
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);

            InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform = InstantiateMpTeamSelector.instance.InstantiatePrefab().selectPlayerGO.transform.parent;
            InstantiateMpTeamSelector.instance.InstantiatePrefab().selectPlayerGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentLeft, true);
            CustomPopUp.instance.show(250, 70, 62, 57, "PICK YOUR XI DREAM TEAM MEMBERS. (YOU CAN ALSO USE AUTO SELECT).");

            showAutoSelectPlayers();
            InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteriaForFTUE();
            InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.SetActive(true);
            // The criteria panel's own parent is not saved; playerSelectionDone places it under
            // the parent saved for selectPlayerGO.
            InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);
        }
    }

    public void playerSelectionDone()
    {
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);

            InstantiateMpTeamSelector.instance.InstantiatePrefab().selectPlayerGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
            // autoSelectionDone turns the backdrop off again and returns autoSelectGO from
            // myParentTransform2.
            autoSelectionDone();
            CustomPopUp.instance.hide();
            InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.SetActive(false);
            InstantiateMpTeamSelector.instance.InstantiatePrefab().teamSelectionCriteria.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform, true);
        }
    }

    public void showAutoSelectPlayers()
    {
        // Uses myParentTransform2 rather than myParentTransform, so it can run while the
        // player-selection highlight is still open.
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(true);

            InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform2 = InstantiateMpTeamSelector.instance.InstantiatePrefab().autoSelectGO.transform.parent;
            InstantiateMpTeamSelector.instance.InstantiatePrefab().autoSelectGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueParentRight, true);
        }

    }

    public void autoSelectionDone()
    {
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
            InstantiateMpTeamSelector.instance.InstantiatePrefab().autoSelectGO.transform.SetParent(InstantiateMpTeamSelector.instance.InstantiatePrefab().myParentTransform2, true);
        }
    }

    public void showConfirmTeam()
    {
        // This step has no backdrop or reparenting; isBouncing is cleared before startBounce is
        // called on confirmTeamGO's BounceEffectUI.
        if (IsFTUE)
        {
            InstantiateMpTeamSelector.instance.InstantiatePrefab().ftueBG.gameObject.SetActive(false);
            InstantiateMpTeamSelector.instance.InstantiatePrefab().confirmTeamGO.GetComponent<BounceEffectUI>().isBouncing = false;
            InstantiateMpTeamSelector.instance.InstantiatePrefab().confirmTeamGO.GetComponent<BounceEffectUI>().startBounce();
        }
    }

    public void confirmTeamDone()
    {
        if (IsFTUE)
        {
            // Undoes the bounce started in showConfirmTeam.
            InstantiateMpTeamSelector.instance.InstantiatePrefab().confirmTeamGO.GetComponent<BounceEffectUI>().resetToOriginal();
        }
    }


    //strategy ftue

    public void showBatsmanReordering()
    {

        // TeamStrategyScreen has its own myParentTransform, so strategy steps do not touch the
        // parent saved on the team selector.
        if (IsFTUE)
        {
            TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);

            TeamStrategyScreen.instance.myParentTransform = TeamStrategyScreen.instance.batsmanReOrderPanelGO.transform.parent;
            TeamStrategyScreen.instance.batsmanReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.ftueParentLeft, true);
            CustomPopUp.instance.show(250, 70, 125, 80, "REVIEW AND SET BATTING ORDER STRATEGY USING DRAG AND DROP.");
        }
    }

    public void batsmanReorderingDone()
    {

        if (IsFTUE)
        {
            TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);

            TeamStrategyScreen.instance.batsmanReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.myParentTransform, true);
            CustomPopUp.instance.hide();
            TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(false);
            // Chains straight into the confirm-button step, which leaves the backdrop off and
            // starts confirmTeamGO bouncing.
            showSetStrategyBtn();
        }
    }

    public void showFieldSelectionBtn()
    {

        if (IsFTUE)
        {
            // Reuses TeamStrategyScreen.myParentTransform, so batsmanReorderingDone must have run
            // first or the batting panel's saved parent is replaced.
            TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(true);

            TeamStrategyScreen.instance.myParentTransform = TeamStrategyScreen.instance.bowlersReOrderPanelGO.transform.parent;
            TeamStrategyScreen.instance.bowlersReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.ftueParentRight, true);
            CustomPopUp.instance.show(250, 70, 114, 70, "REVIEW AND SET BOWLING ORDER AND FIELD PLAN STRATEGY.");
        }
    }

    public void fieldSelectionBtnClicked()
    {

        if (IsFTUE)
        {
            // The backdrop is turned off as the bowling panel is put back, like the batting step.
            TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(false);

            // Returns the bowling panel to the parent saved in showFieldSelectionBtn.
            TeamStrategyScreen.instance.bowlersReOrderPanelGO.transform.SetParent(TeamStrategyScreen.instance.myParentTransform, true);
            CustomPopUp.instance.hide();

            Debug.LogError("fieldSelectionBtnClicked");
        }
    }

    public void showSetStrategyBtn()
    {

        if (IsFTUE)
        {
            Debug.LogError("showSetStrategyBtn");

            TeamStrategyScreen.instance.ftueBG.gameObject.SetActive(false);

            TeamStrategyScreen.instance.confirmTeamGO.GetComponent<BounceEffectUI>().isBouncing = false;
            TeamStrategyScreen.instance.confirmTeamGO.GetComponent<BounceEffectUI>().startBounce();
        }
    }

    public void setStrategyClicked()
    {

        if (IsFTUE)
        {
            // Undoes the bounce started in showSetStrategyBtn.
            TeamStrategyScreen.instance.confirmTeamGO.GetComponent<BounceEffectUI>().resetToOriginal();
        }
    }

    //dashboard


    public void showEditTeamBtn()
    {

        if (IsFTUE)
        {
            // LoadMPDashBoardScreen has a single ftueParent and its own myParentTransform; this
            // step shows no popup.
            LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(true);
            LoadMPDashBoardScreen.instance.myParentTransform = LoadMPDashBoardScreen.instance.editTeamGO.transform.parent;

            LoadMPDashBoardScreen.instance.editTeamGO.transform.SetParent(LoadMPDashBoardScreen.instance.ftueParent, true);
        }
    }
    public void editTeamBtnClicked()
    {

        if (IsFTUE)
        {
            LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(false);

            LoadMPDashBoardScreen.instance.editTeamGO.transform.SetParent(LoadMPDashBoardScreen.instance.myParentTransform, true);
        }
    }

    public void showJoinBtnRoom()
    {

        if (IsFTUE)
        {
            // Shares the dashboard's myParentTransform with showEditTeamBtn, so editTeamBtnClicked
            // should run before this step.
            LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(true);
            LoadMPDashBoardScreen.instance.myParentTransform = LoadMPDashBoardScreen.instance.joinRoomGO.transform.parent;
            LoadMPDashBoardScreen.instance.joinRoomGO.transform.SetParent(LoadMPDashBoardScreen.instance.ftueParent, true);
            CustomPopUp.instance.show(220, 50, 120, 95, "JOIN ROOM TO PICK A CHALLENGE.");
        }
    }

    public void joinRoomBtnClicked()
    {
        if (IsFTUE)
        {
            LoadMPDashBoardScreen.instance.ftueBG.gameObject.SetActive(false);
            LoadMPDashBoardScreen.instance.joinRoomGO.transform.SetParent(LoadMPDashBoardScreen.instance.myParentTransform, true);
            CustomPopUp.instance.hide();
        }

    }

    //mproom scrollview
    public void showDarkPanel()
    {

        if (IsFTUE)
        {
            // Only dims the room list; joinTournamentClicked turns this backdrop off.
            MPRoomScrollView.instance.ftueBG.gameObject.SetActive(true);
        }
    }

    //Join Tournament (single round classic challenge)
    public void showJoinTournament()
    {

        if (IsFTUE)
        {
            MPRoomScrollView.instance.ftueBG.gameObject.SetActive(true);

            // Nothing is reparented here; the item setup is left to
            // MPRoomScrollView.InitializeFtueItem.
            MPRoomScrollView.instance.InitializeFtueItem();
            CustomPopUp.instance.show(190, 70, -40, -128, "SELECT CLASSIC CHALLENGE TO FIND OPPONENTS.");
        }
    }

    public void joinTournamentClicked()
    {
        if (IsFTUE)
        {
            // Turns off the backdrop enabled by showDarkPanel or showJoinTournament and hides the
            // popup.
            MPRoomScrollView.instance.ftueBG.gameObject.SetActive(false);
            CustomPopUp.instance.hide();
        }

    }

    public void showFixture()
    {

        if (IsFTUE)
        {
            MPLeaderBoardScreen.instance.ftueBG.gameObject.SetActive(true);
            // MPLeaderBoardScreen.setFtueFixtureItemData fills the fixture shown during this step.
            MPLeaderBoardScreen.instance.setFtueFixtureItemData();
            CustomPopUp.instance.show(200, 50, 180, 35, "TAP PLAY TO START MATCH.");

        }
    }

    public void fixturePlayBtnClicked()
    {
        if (IsFTUE)
        {
            // Stores "False" in PlayerPrefs. With makeMPMainMenuTutorialActive on, every later
            // IsFTUE check returns false and all steps above become no-ops; with only the
            // always-active flag on, the tutorial keeps running.
            IsFTUE = false;
        }

    }
}
