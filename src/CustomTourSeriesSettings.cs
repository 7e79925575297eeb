/*
 * Lets the player choose how many ODI, T20 and Test matches a custom series has, then setupSeries
 * hands the choices to CustomTourManager. Each format has a toggle and a button row that
 * generateView fills from the default series config. Each row reports the picked button index
 * through its select callback. An index of -1 leaves a format out. Turning a toggle off stores the
 * current index, and turning it back on restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CustomTourSeriesSettings : MonoBehaviour
{

    public HorizontalButtonsLayout odiLayout;
    public HorizontalButtonsLayout t20Layout;
    public HorizontalButtonsLayout testLayout;



    int prevOdiIndex;
    int prevT20Index;
    int prevTestIndex;

    /// <summary>
    /// These are indices into the config's matchLimit array, not match counts, and -1 means the
    /// format is left out. Test starts at -1, so it stays out until its row is set up.
    /// </summary>
    int odiMatchCountIndex; //no of ODI matches selected
    int t20MatchCountIndex; //no of T20 matches selected
    int testMatchCountIndex = -1; //no of Test matches selected

    public Toggle odiToggle;
    public Toggle t20Toggle;
    public Toggle testToggle;

    public GameObject testMatchAvailabilityMessage;

    public static CustomTourSeriesSettings instance;

    void Awake()
    {
        instance = this;
    }


    public void generateView()
    {
        odiToggle.isOn = true;
        t20Toggle.isOn = true;
        testToggle.isOn = true;

        testMatchAvailabilityMessage.SetActive(false);

        odiLayout.gameObject.SetActive(true);
        t20Layout.gameObject.SetActive(true);
        testLayout.gameObject.SetActive(true);

        // Each config fills the row for its mode with one button per matchLimit entry, labelled
        // with that limit, and selects the config's default index.
        for (int i=0; i < CustomTourManager.ctm.defaultCustomSeriesConfig.Length; i++)
        {
            CustomSeriesConfig config = CustomTourManager.ctm.defaultCustomSeriesConfig[i];

            if (config.gameMode == "OneDayCT")
            {
                odiLayout.setLayout(config.matchLimit.Length, selectOdiMatchCountFunction);
                for (int j=0; j < odiLayout.childCount; j++)
                {
                    odiLayout.setText(j, config.matchLimit[j].ToString());
                }
                odiLayout.ButtonClick(config.defautlMatchesIndex);
            }
            else if (config.gameMode == "T2oCT")
            {
                t20Layout.setLayout(config.matchLimit.Length, selectT20MatchCountFunction);
                for (int j = 0; j < t20Layout.childCount; j++)
                {
                    t20Layout.setText(j, config.matchLimit[j].ToString());
                }
                t20Layout.ButtonClick(config.defautlMatchesIndex);
            }
            else if (config.gameMode == "TestMatchCT")
            {
                // Test matches are offered only when both custom tour short names match a teamName
                // in the test team list.
                bool yourteamfound = false;
                bool opponentTeamFound = false;

                string yourTeamShortName = CustomTourManager.ctm.customTour.yourTeam;
                string opponentTeamShortName = CustomTourManager.ctm.customTour.oppTeam;
                foreach (Team team in AllTeamData.atd.testModeTeams)
                {
                    if (team.teamName == yourTeamShortName)
                    {
                        yourteamfound = true;
                    }
                    if (team.teamName == opponentTeamShortName)
                    {
                        opponentTeamFound=true;
                    }

                }
                if(yourteamfound&opponentTeamFound){
                    testMatchAvailabilityMessage.SetActive(false);
                    testToggle.gameObject.SetActive(true);
                    testLayout.setLayout(config.matchLimit.Length, selectTestMatchCountFunction);
                    for(int j=0;j<testLayout.childCount;j++){
                        testLayout.setText(j,config.matchLimit[j].ToString());
                    }
                    testLayout.ButtonClick(config.defautlMatchesIndex);
                     testMatchAvailabilityMessage.SetActive(false);
                    testToggle.isOn=true;





                }
                else{
                    // Otherwise the Test toggle and row are hidden, a notice is shown and Test is
                    // left out.
                    testToggle.gameObject.SetActive(false);
                    testToggle.isOn=false;
                    testMatchAvailabilityMessage.SetActive(true);
                    testLayout.gameObject.SetActive(false);
                    testMatchCountIndex=-1;
                }
            } 
        }  
    }

    public void OnClickOdiToggle()
    {
        if (Prefences.p.IsSoundActive()) LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        // Turning on restores the index saved when the toggle was turned off. Turning off saves
        // the current index and leaves the format out.
        if (odiToggle.isOn)
        {
            odiLayout.ButtonClick(prevOdiIndex);
            odiMatchCountIndex = prevOdiIndex;
            odiLayout.enableItemSelection();
        }
        else
        {
            odiLayout.disableItemSelection();
            prevOdiIndex = odiMatchCountIndex;
            odiMatchCountIndex = -1;
        }
    }


    public void OnClickT20Toggle()
    {
        if (Prefences.p.IsSoundActive()) LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        if (t20Toggle.isOn)
        {
            t20Layout.enableItemSelection();
            t20Layout.ButtonClick(prevT20Index);
            t20MatchCountIndex = prevT20Index;
        }
        else
        {
            t20Layout.disableItemSelection();
            prevT20Index = t20MatchCountIndex;
            t20MatchCountIndex = -1;
        }
    }

    public void OnClickTestToggle(){
         if (Prefences.p.IsSoundActive()) LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        if (testToggle.isOn)
        {
            testLayout.enableItemSelection();
            testLayout.ButtonClick(prevTestIndex);
            testMatchCountIndex = prevTestIndex;
        }
        else
        {
            testLayout.disableItemSelection();
            prevTestIndex = testMatchCountIndex;
            testMatchCountIndex = -1;
        }
    }

    /// <summary>
    /// Button-row callback that stores the picked button index.
    /// </summary>
    void selectOdiMatchCountFunction(int index)
    {
        odiMatchCountIndex = index;
    }

    void selectT20MatchCountFunction(int index)
    {
        t20MatchCountIndex = index;
    }

    void selectTestMatchCountFunction(int index)
    {
        testMatchCountIndex = index;
    }



    public void setupSeries()
    {
        // series is false only when all three formats are left out. The indices are passed on
        // unchanged.
        bool series = true;
        if (odiMatchCountIndex == -1 && t20MatchCountIndex == -1&&testMatchCountIndex==-1)
        {
            series = false;
        }

        CustomTourManager.ctm.setupSeriesSettings(odiMatchCountIndex, t20MatchCountIndex, testMatchCountIndex, series);
    }
}
