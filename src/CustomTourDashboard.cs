/*
 * Drives the tour dashboard screen from the tour held by CustomTourManager.ctm. showDashboard
 * shows either the new-tour or the delete-tour button, resolves both teams into Match.mmd, sets
 * the flags, and shows one panel for each series type that has matches. It also caches each series
 * for the click handlers. A click stores that series as the manager's selectedSeries and copies
 * its game mode and teams into Match.mmd. It then opens match selection once setup is done, or
 * match settings before that; a locked series shows a message instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomTourDashboard : MonoBehaviour
{
   
    /// <summary>
    /// Filled only by showDashboard, so it must run before any click handler reads these series.
    /// </summary>
    CustomSeries odiSeries,t20Series,testSeries;
    public CustomSeriesItem odiSeriesGo, t20SeriesGo, testSeriesGo;
    public GameObject newtourButton,deleteTourButton;
    public Image yourteamFlag, oppoteamFlag;
   public Font regular, bold;
   
    
   public void showDashboard()
    {
        // Exactly one of the two buttons is visible: new tour once the tour is completed, delete
        // tour while it runs.
        if (CustomTourManager.ctm.customTour.isCompleted)
        {
            this.newtourButton.SetActive(true);
            this.deleteTourButton.SetActive(false);
        }
        else
        {
            this.deleteTourButton.SetActive(true);
            this.newtourButton.SetActive(false);
        }
        Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
        Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
        this.yourteamFlag.sprite = Match.mmd.yourTeam.flag;
        this.oppoteamFlag.sprite = Match.mmd.opponentTeam.flag;


       
        // All three panels start hidden, so a series type missing from the array stays hidden.
        this.odiSeriesGo.gameObject.SetActive(false);
        this.t20SeriesGo.gameObject.SetActive(false);
        this.testSeriesGo.gameObject.SetActive(false);
        for (int i = 0; i < CustomTourManager.ctm.customTour.customSeries.Length; i++)
        {
            CustomSeries cs = CustomTourManager.ctm.customTour.customSeries[i];

            // Series are told apart by GameMode name. A series with zero matches is still cached,
            // but its panel stays hidden.
            if (cs.gameMode.name == GameMode.testMatchCT.name)
            {
                // The sibling index follows the series' position in the array, so panel order
                // matches tour order.
                testSeriesGo.transform.SetSiblingIndex(i);
                testSeries = cs;
                if (cs.totalMatches > 0)
                {
                    this.testSeriesGo.gameObject.SetActive(true);
                    this.testSeriesGo.setTexts(CustomTourManager.ctm.customTour.yourTeam, CustomTourManager.ctm.customTour.oppTeam,cs.matchesWon, cs.matchesLose,cs);
                }
                else
                {
                    this.testSeriesGo.gameObject.SetActive(false);
                }
            }
            else if (cs.gameMode.name == GameMode.t20CT.name)
            {
                t20SeriesGo.transform.SetSiblingIndex(i);
                t20Series = cs;
                if (cs.totalMatches > 0)
                {
                    this.t20SeriesGo.gameObject.SetActive(true);
                    this.t20SeriesGo.setTexts(CustomTourManager.ctm.customTour.yourTeam, CustomTourManager.ctm.customTour.oppTeam, cs.matchesWon, cs.matchesLose,cs);
                }
                else
                {
                    this.t20SeriesGo.gameObject.SetActive(false);
                }
            }
            else if (cs.gameMode.name == GameMode.oneDayCT.name)
            {
                odiSeries = cs;
                if (cs.totalMatches > 0)
                {
                    this.odiSeriesGo.gameObject.SetActive(true);
                    this.odiSeriesGo.setTexts(CustomTourManager.ctm.customTour.yourTeam, CustomTourManager.ctm.customTour.oppTeam, cs.matchesWon, cs.matchesLose,cs);
                }
                else
                {
                    this.odiSeriesGo.gameObject.SetActive(false);
                }
            }

        }
    }
   
    //ODI
    public void onClickOdiSeries()
    {
        CustomTourManager.ctm.selectedSeries = this.odiSeries;
        
        if (!this.odiSeries.isLocked)
        {
            Match.mmd.gameMode = CustomTourManager.ctm.selectedSeries.gameMode;
            Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
            Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
            if (CustomTourManager.ctm.selectedSeries.matchSetupCompleted)
            {
                // The match list gets one entry per match, so it is built with the series'
                // totalMatches.
                CustomTourUI.instance.loadMatchSelection();
                CustomTourMatchSelection.instance.InitializeList(CustomTourManager.ctm.selectedSeries.totalMatches);
            }
            else
            {
                CustomTourUI.instance.loadmatchSettings();
            }
        }
        else
        {
            // Stays empty if the lookup below fails, and the message is then shown without a
            // series name.
            string _text = "";
            try
            {
                // orderIndex - 1 picks the series just before this one in the array. For example,
                // T20 with orderIndex 1 reads customSeries[0], the ODI series. With orderIndex 0
                // the index is -1, which throws, and the catch keeps _text empty.
                _text = CustomTourManager.ctm.customTour.customSeries[CustomTourManager.ctm.selectedSeries.config.orderIndex - 1].seriesName + " Series";
            }catch(System.IndexOutOfRangeException)
            {
                Debug.LogError("Index out of bound");
            }
            NotificationMessage.nm.ComeAndShow("You must complete " + _text+ " to unlock "+ CustomTourManager.ctm.selectedSeries.seriesName + " Series!");
        }
    }

    //T20
    public void onClickT20Series()
    {
        CustomTourManager.ctm.selectedSeries = this.t20Series;
        if (!this.t20Series.isLocked)
        {
            Match.mmd.gameMode = CustomTourManager.ctm.selectedSeries.gameMode;
            Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
            Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
            if (CustomTourManager.ctm.selectedSeries.matchSetupCompleted)
            {
                CustomTourUI.instance.loadMatchSelection();
                CustomTourMatchSelection.instance.InitializeList(CustomTourManager.ctm.selectedSeries.totalMatches);
            }
            else
            {
                CustomTourUI.instance.loadmatchSettings();
            }
        }
        else
        {
            string _text = "";
            try
            {
                _text = CustomTourManager.ctm.customTour.customSeries[CustomTourManager.ctm.selectedSeries.config.orderIndex - 1].seriesName + " Series";
            }
            catch (System.IndexOutOfRangeException)
            {
                Debug.LogError("Index out of bound");
            }
            NotificationMessage.nm.ComeAndShow("You must complete " + _text + " to unlock " + CustomTourManager.ctm.selectedSeries.seriesName + " Series!");
        }
    }

    //TEST
    public void onClickTestSeries()
    {
        CustomTourManager.ctm.selectedSeries = this.testSeries;
        if (!this.testSeries.isLocked)
        {
            Match.mmd.gameMode = CustomTourManager.ctm.selectedSeries.gameMode;
            // The test series resolves teams with getTestTeamFromShortName, unlike the ODI and T20
            // handlers.
            Match.mmd.yourTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
            Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
            if (CustomTourManager.ctm.selectedSeries.matchSetupCompleted)
            {
                CustomTourUI.instance.loadMatchSelection();
                CustomTourMatchSelection.instance.InitializeList(CustomTourManager.ctm.selectedSeries.totalMatches);
            }
            else
            {
                CustomTourUI.instance.loadmatchSettings();
            }
        }
        else
        {
            string _text = "";
            try
            {
                _text = CustomTourManager.ctm.customTour.customSeries[CustomTourManager.ctm.selectedSeries.config.orderIndex - 1].seriesName + " Series";
            }
            catch (System.IndexOutOfRangeException)
            {
                Debug.LogError("Index out of bound");
            }
            NotificationMessage.nm.ComeAndShow("You must complete " + _text + " to unlock " + CustomTourManager.ctm.selectedSeries.seriesName + " Series!");
        }
    }

 
}
