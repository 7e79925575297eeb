/*
 * Runs the pre-match coin-toss cut scene: it stages both captains and the umpire, animates the
 * coin, takes or randomizes the heads/tails call, draws the toss result and settles who bats
 * first. Awake hides the object, and prepareToShow sets up the UI and captains before starting
 * StartToss, whose timed waits sequence the animations. showBattingBowlingSelection pauses the
 * game with Time.timeScale 0 until selectBattingBtn or selectBowlingBtn restores it and runs
 * Transition. Transition writes tossWon and userBatsFirst into Match.mmd and sets TossCutScene's
 * cutSceneEnded flag. In ecl mode the toss is skipped and the user bats first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Toss_Controller : MonoBehaviour
{
    public static Toss_Controller instance;
    public Animator TosserAnimator, CallerAnimator, UmpireAnimator, CamAnimator, CoinAnimator;
    public GameObject Coin;
    public Transform Tosser, CoinHolderInitial, CoinHolder, CoinHolderFinal, Caller, Umpire, UmpireRightHand, CamTransform,
        UpperCamTransform, InitialCamTransform;
    /// <summary>
    /// Captains assigned in prepareToShow: CallPlayer makes the call and TossPlayer holds and flips
    /// the coin. Which team fills each role depends on the PvP call draw.
    /// </summary>
    Player TossPlayer, CallPlayer;
    public Transform ShadowTransform;
    public Transform shadow;
    public MeshRenderer shadowMesh;
    public MeshRenderer shadowMeshN;
    public Material blobMaterial;
    public Material blobMaterialN;
    public Transform NightShadowTransform;
    public Image Timer;
    public RectTransform TimerRect;
    public Text TimerText;
    public float TimerSpeed;
    public GameObject HeadsSelection, TailsSelection;
    public Text WonText, LoseText;
    public Text TossingText;
    public Text TossCallMsgText;
    public Sprite YourTeam, OppTeam;
    public GameObject interactiveScreens, coinSelectionScreen, tossWonScreen, tossLostScreen, LostBatBtn, LostBowlBtn;
    public RectTransform CenterBtnRect;
    public GameObject oppoBatBtn, oppoBowlBtn;
    public Transform yourCountryPanel, oppoCountryPanel; //panel
    public Animator coinTossingAnimator;
    //Text
    public Text oppTeamName1, yourTeamName1;

    //image
    public Image oppImage1, yourImage1;
    public Image mpOppImageBg, mpYourImagebg;

    public Transform dayTransform;
    public Transform nightTransform;

    /// <summary>
    /// headSelected holds the current heads/tails pick; tossWon holds the drawn result and decides
    /// which result screen appears.
    /// </summary>
    private bool headSelected;
    private bool tossWon;

    public TeamStatsViewInfo yourTeamStats;
    public TeamStatsViewInfo oppTeamStats;

    public GameObject videoAdButtonForBat;
    public GameObject videoAdButtonForBowl;

    private Team yourTeam;
    private Team oppTeam;

    /// <summary>
    /// PvP-only draw from 0 to 5. Values 4 and 5, one chance in three, give the call to the
    /// opponent, and later steps check it again to choose screens and time handling.
    /// </summary>
    private int randomToss = 0;

    /// <summary>
    /// Becomes true once the user or the auto-pick has chosen a face; it is reset in prepareToShow
    /// so StartToss knows whether to pick at random.
    /// </summary>
    private bool SelectedBtn=false;

    /// <summary>
    /// Hides both ad buttons and deactivates the toss object, so it stays off until something
    /// activates it.
    /// </summary>
    private void Awake()
    {
        instance = this;
        videoAdButtonForBat.SetActive(false);
        videoAdButtonForBowl.SetActive(false);
        gameObject.SetActive(false);
    }

    private float transitionTime;

    /// <summary>
    /// Runs after Update each frame so the blob shadow follows the day or night anchor. Only the
    /// matching shadow mesh stays enabled, and the shadow takes the anchor's x and z while keeping
    /// the mesh's own height.
    /// </summary>
    private void LateUpdate()
    {
        if (Match.mmd.isNightMode == true)
        {
            shadowMesh.gameObject.SetActive(false);
            shadowMeshN.gameObject.SetActive(true);
            shadow.transform.position = new Vector3(nightTransform.position.x, shadowMeshN.transform.position.y, nightTransform.position.z);
        }
        else
        {
            shadowMesh.gameObject.SetActive(true);
            shadowMeshN.gameObject.SetActive(false);
            shadowMesh.material = blobMaterial;
            shadow.transform.position = new Vector3(dayTransform.position.x, shadowMesh.transform.position.y, dayTransform.position.z);
        }
    }

    public void prepareToShow()
    {
        // ecl matches skip the whole cut scene and go straight to the user batting first through
        // selectBattingBtn.
        if (Match.mmd.gameMode != GameMode.ecl)
        {
            Coin.SetActive(false);
            Umpire.gameObject.SetActive(true);
            HeadsSelection.SetActive(false);
            TailsSelection.SetActive(false);
            SelectedBtn = false;
            yourTeam = Match.mmd.yourTeam;
            oppTeam = Match.mmd.opponentTeam;
            oppTeamName1.text = oppTeam.fullName.ToUpper();
            yourTeamName1.text = yourTeam.fullName.ToUpper();
            oppImage1.sprite = Match.mmd.opponentTeam.flag;
            yourImage1.sprite = Match.mmd.yourTeam.flag;
            if (Match.mmd.isMultiplayerMatch)
            {
                mpOppImageBg.color = LoadGameScenes.instance.mpOppoTeamBgColor;
                mpYourImagebg.color = LoadGameScenes.instance.mpYourTeamBgColor;
            }
            else
            {
                mpOppImageBg.color = Color.white;
                mpYourImagebg.color = Color.white;
            }
            if (!PvPManager.instance.isUserPlayingPvPMode)
            {
                TossCallMsgText.text = "MAKE YOUR CALL";
                TossingText.text = yourTeam.fullName.ToUpper() + " HAS THE CALL";
            }
            else
            {
                // Integer Random.Range excludes the upper bound, so this gives 0 to 5; for
                // example, 4 gives the opponent the call.
                randomToss = Random.Range(0, 6);
                if(randomToss >3)
                  {
                    TossCallMsgText.text = "OPPONENT IS MAKING THE CALL";
                    TossingText.text = oppTeam.fullName.ToUpper() + " HAS THE CALL";
                }
                else
                {
                    TossCallMsgText.text = "MAKE YOUR CALL";
                    TossingText.text = yourTeam.fullName.ToUpper() + " HAS THE CALL";
                }

             }
            tossWonScreen.SetActive(false);
            tossLostScreen.SetActive(false);


            yourTeamStats.set(yourTeam.rank, yourTeam.wins, yourTeam.losses, yourTeam.matches);
            oppTeamStats.set(oppTeam.rank, oppTeam.wins, oppTeam.losses, oppTeam.matches);

            interactiveScreens.SetActive(true);

            // Outside PvP the user always calls. Otherwise the raycaster is disabled when the
            // opponent calls, so heads and tails can't be tapped, and the captain roles swap teams
            // to match.
            if (!PvPManager.instance.isUserPlayingPvPMode)
            {
                interactiveScreens.GetComponent<GraphicRaycaster>().enabled = true;
                CallPlayer = PlayerGOholder.pp.GetCaptianYourForToss();
                TossPlayer = PlayerGOholder.pp.GetCaptianOppForToss();
            }
            else
            {
                if(randomToss >3)
                {
                    MyDebug._log("Opponent Call");
                    interactiveScreens.GetComponent<GraphicRaycaster>().enabled = false;
                    CallPlayer = PlayerGOholder.pp.GetCaptianOppForToss();
                    TossPlayer = PlayerGOholder.pp.GetCaptianYourForToss();

                }
                else
                {
                    MyDebug._log("User Call");
                    interactiveScreens.GetComponent<GraphicRaycaster>().enabled = true;
                    CallPlayer = PlayerGOholder.pp.GetCaptianYourForToss();
                    TossPlayer = PlayerGOholder.pp.GetCaptianOppForToss();

                }

            }
            AdSystem.instance.atAdSpot("TossSelection", AdSystem.modeSuffix(), null);
            // Each captain gets the high-poly fielder3 role before its animator is read, then is
            // snapped to its caller or tosser mark.
            CallPlayer.playerRenderer.createHighPolyRole("fielder3");

            CallerAnimator = CallPlayer.animator;
            CallPlayer.gameObject.transform.position = Caller.position;
            CallPlayer.gameObject.transform.rotation = Caller.rotation;

            TossPlayer.playerRenderer.createHighPolyRole("fielder3");
            TosserAnimator = TossPlayer.animator;
            TossPlayer.gameObject.transform.position = Tosser.position;
            TossPlayer.gameObject.transform.rotation = Tosser.rotation;

            StartCoroutine(StartToss());
        }
        else
        {
            selectBattingBtn();
        }
    }

    /// <summary>
    /// Toss timeline, driven by scaled waits: 2 s after the captains start animating, the call
    /// screen and both timers appear. About 4.62 s later the coin moves to CoinHolder and its own
    /// animator flips it while the camera cuts upward. After a further 0.4 s a face is picked at
    /// random if none was chosen.
    /// </summary>
    private IEnumerator StartToss()
    {
        Coin.SetActive(true);
        // The coin starts parented to the tosser's hand with its animator off, so it follows the
        // hand animation until released.
        Coin.transform.parent = TossPlayer.rightHandTransform;
        CoinAnimator.enabled = false;
        Coin.transform.localPosition = Vector3.zero;
        Coin.transform.localRotation = Quaternion.identity;
        TosserAnimator.SetTrigger("TossStart");
        UmpireAnimator.SetTrigger("UmpireToss");
        CallerAnimator.SetTrigger("TossCaller");
        yield return new WaitForSeconds(2f);
        coinSelectionScreen.SetActive(true);
        StartCoroutine(BarFiller());
        StartCoroutine(BarFiller2());
        yield return new WaitForSeconds(4.62f);
        // Re-parenting to CoinHolder lets CoinTosserPosition carry the coin, while CoinAnimator
        // plays the flip.
        Coin.transform.parent = CoinHolder;
        CoinAnimator.enabled = true;
        CoinAnimator.SetTrigger("TossCoin");
        StartCoroutine(CoinTosserPosition());
         StartCoroutine(TossCamUpper());
        yield return new WaitForSeconds(0.4f);
        if (!SelectedBtn)
        {
            // Range(0, 5) gives 0 to 4, so heads comes up for 3 or 4, two chances in five; headBtn
            // and TailBtn also set SelectedBtn.
            headSelected = Random.Range(0, 5) > 2 ? true : false;
            if (headSelected == true)
            {
                headBtn();
            }
            else
            {
                TailBtn();
            }
        }
        yield return new WaitForSeconds(1f);
        coinSelectionScreen.SetActive(false);
        yield return new WaitForSeconds(2f);
        // The result uses the same two-in-five draw, separate from the heads/tails pick, and the
        // umpire animator receives it as TosserWon.
        tossWon = Random.Range(0, 5) > 2 ? true : false;
        UmpireAnimator.SetBool("TosserWon", tossWon);
        CoinAnimator.enabled = false;
        yield return new WaitForSeconds(0.5f);
        // The coin then attaches to the umpire's right hand, zeroed locally as at the start.
        Coin.transform.parent = UmpireRightHand;
        Coin.transform.localPosition = Vector3.zero;
        Coin.transform.localRotation = Quaternion.identity;
        yield return new WaitForSeconds(2.4f);
        // Ad buttons are offered when the user made the call; when the PvP opponent called, only
        // the result is shown.
        if (!PvPManager.instance.isUserPlayingPvPMode)
        {
            showBattingBowlingSelection();
            ShowVideoAdButtons();
        }
        else
        {
            if (randomToss > 3)
            {
                MyDebug._log("Opponent Call");
                showBattingBowlingSelection();

            }
            else
            {
                MyDebug._log("User Call");
                showBattingBowlingSelection();
                ShowVideoAdButtons();
            }
        }
        Coin.SetActive(false);
    }

    /// <summary>
    /// Moves CoinHolder over 300 steps from CoinHolderInitial toward CoinHolderFinal. The Lerp
    /// weight i/300 falls from 1 to 1/300, so the first step sits at the initial point and the last
    /// stops just short of the final one. Each step waits at least 0.01 s, so the move lasts 3 s or
    /// more depending on frame rate.
    /// </summary>
    private IEnumerator CoinTosserPosition()
    {
        for (float i = 300; i > 0; i -= 1f)
        {
            CoinHolder.position = Vector3.Lerp(CoinHolderFinal.position, CoinHolderInitial.position, (i / 300f));
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Cuts the camera to the upper view for 2 s of scaled time, then back to the initial view.
    /// </summary>
    private IEnumerator TossCamUpper()
    {
        CamTransform.position = UpperCamTransform.position;
        CamTransform.rotation = UpperCamTransform.rotation;
        yield return new WaitForSeconds(2);
        CamTransform.position = InitialCamTransform.position;
        CamTransform.rotation = InitialCamTransform.rotation;
    }

    /// <summary>
    /// Counts the timer text down over 60 steps of 0.1 s. floor(i/10) shows 6 for i=60, then 5 for
    /// i=59 to 50, and so on down to 0 for i=9 to 1, so 0 is the last value shown.
    /// </summary>
    private IEnumerator BarFiller()
    {
        for (float i = 60; i > 0; i -= 1)
        {
            TimerText.text = Mathf.FloorToInt(i / 10).ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Spins the timer dial 600 times by TimerSpeed degrees about the back axis, 600 × TimerSpeed
    /// degrees in all; for example, 0.6 per step makes one full turn.
    /// </summary>
    private IEnumerator BarFiller2()
    {
        for (float i = 600; i > 0; i -= 1f)
        {
            Vector3 tsp = Vector3.back * TimerSpeed;
            TimerRect.Rotate(tsp);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// The heads and tails buttons keep the two highlights exclusive and mark the choice as made,
    /// which stops StartToss from auto-picking.
    /// </summary>
    public void headBtn()
    {
        HeadsSelection.SetActive(true);
        TailsSelection.SetActive(false);
        headSelected = true;
        SelectedBtn = true;
    }

    public void TailBtn()
    {
        TailsSelection.SetActive(true);
        HeadsSelection.SetActive(false);
        SelectedBtn = true;
        headSelected = false;
    }

    /// <summary>
    /// During the FTUE or either tutorial, the result is set to a loss.
    /// </summary>
    public void performToss()
    {
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        if (Prefences.p.IsFTUE || Prefences.p.IsBattingTutorial == true || Prefences.p.IsBowlingTutorial == true)
        {
            tossWon = false;
        }
    }

    /// <summary>
    /// Each path pauses the game with Time.timeScale 0. A win shows the won screen and re-enables
    /// input so the user can pick bat or bowl.
    /// </summary>
    public void showBattingBowlingSelection()
    {
        coinSelectionScreen.SetActive(false);
        if (tossWon)
        {
            MyDebug._log("TossWon");
            WonText.text = yourTeam.fullName.ToUpper() + " HAS WON THE TOSS";
            tossWonScreen.SetActive(true);
            interactiveScreens.GetComponent<GraphicRaycaster>().enabled = true;
            Time.timeScale = 0;
            return;
        }
        else
        {
            MyDebug._log("TossLost");
            if (!PvPManager.instance.isUserPlayingPvPMode)
            {
                tossLostScreen.SetActive(true);

                // Tutorials fix the order: the FTUE and the batting tutorial make the user bat
                // first, and the bowling tutorial makes the user bowl first.
                if (Prefences.p.IsFTUE)//FTUE
                {
                    Match.mmd.userBatsFirst = true;
                }
                else if(Prefences.p.IsBattingTutorial == true)//Batting Tutorial
                {
                    Match.mmd.userBatsFirst = true;
                }
                else if(Prefences.p.IsBowlingTutorial == true)//Bowling Tutorial
                {
                    Match.mmd.userBatsFirst = false;

                }
                else//General Game 
                {
                    // Opponent's choice: a draw of 3 or 4 makes the user bat. The text names the
                    // opponent's own choice, the opposite of the user's role; for example,
                    // userBatsFirst true reads ELECTED TO BOWL FIRST.
                    Match.mmd.userBatsFirst = Random.Range(0, 5) > 2 ? true : false;
                    LoseText.text = oppTeam.fullName.ToUpper() + " HAS WON THE TOSS AND ELECTED TO " + (Match.mmd.userBatsFirst == false ? "BAT " : "BOWL ") + "FIRST";

                    // Only the button for the user's assigned role is shown.
                    if (Match.mmd.userBatsFirst)
                    {
                        LostBowlBtn.SetActive(false);
                        LostBatBtn.SetActive(true);
                    }
                    else
                    {
                        LostBowlBtn.SetActive(true);
                        LostBatBtn.SetActive(false);
                    }
                }
                Time.timeScale = 0;
            }
            else
            {
                MyDebug._log("Opponenet Choice");
                tossLostScreen.SetActive(true);

                // In PvP the choice is applied at once through a select method, which sets
                // timeScale to 1 and starts Transition. The timeScale 0 set below then holds
                // Transition at its scaled 0.5 s wait.
                Match.mmd.userBatsFirst = Random.Range(0, 5) > 2 ? true : false;

                LoseText.text = oppTeam.fullName.ToUpper() + " HAS WON THE TOSS AND ELECTED TO " + (Match.mmd.userBatsFirst == false ? "BAT " : "BOWL ") + "FIRST";

                if (Match.mmd.userBatsFirst == false)
                {
                    MyDebug._log("Opponenet Bat");

                    selectBowlingBtn();
                    oppoBatBtn.SetActive(true);
                }
                else
                {
                    MyDebug._log("Opponenet Bowl");

                    selectBattingBtn();
                    oppoBowlBtn.SetActive(true);
                }

                if (randomToss > 3)
                {
                    Time.timeScale = 0;
                    // When the opponent called, a real-time 1 s delay, which timeScale 0 does not
                    // stop, restores timeScale 1 so the waiting Transition can finish.
                    StartCoroutine(GiveSomeDelayAfterOpponentWonToss());
                }
                else
                {
                    Time.timeScale = 0;
                }

            }
        }
    }

    IEnumerator GiveSomeDelayAfterOpponentWonToss()
    {
        yield return new WaitForSecondsRealtime(1f);
        Time.timeScale = 1;
    }

    /// <summary>
    /// After a lost toss only, this offers an ad button for the role the user didn't get. It reads
    /// userBatsFirst, so it must run after showBattingBowlingSelection sets that value.
    /// </summary>
    private void ShowVideoAdButtons()
    {
        if (tossWon == false)
        {
            if (Match.mmd.userBatsFirst)
            {
                videoAdButtonForBowl.SetActive(true);
            }
            else
            {
                videoAdButtonForBat.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Publishes the result to Match.mmd and sets TossCutScene's cutSceneEnded. In ecl mode the
    /// writes happen at once; otherwise the transition effect starts and a scaled 0.5 s wait comes
    /// first, so the values change only while timeScale is above zero.
    /// </summary>
    private IEnumerator Transition(bool UserBatFirst)
    {
        if (Match.mmd.gameMode == GameMode.ecl)
        {
            TossCutScene.instance.cutSceneEnded = true;
            Match.mmd.tossWon = tossWon;
            Match.mmd.userBatsFirst = UserBatFirst;

            Umpire.gameObject.SetActive(false);

            yield return null;
        }
        else
        {
            TransitionEffectManager.TEM.PlayTransitionEffect(0f);
            yield return new WaitForSeconds(0.5f);
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
            TossCutScene.instance.cutSceneEnded = true;

            Match.mmd.tossWon = tossWon;
            Match.mmd.userBatsFirst = UserBatFirst;

            Umpire.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both select methods unpause before starting Transition, since its scaled wait would stall at
    /// timeScale 0.
    /// </summary>
    public void selectBattingBtn()
    {
        Time.timeScale = 1;
        StartCoroutine(Transition(true));
    }

    public void selectBowlingBtn()
    {
        Time.timeScale = 1;
        StartCoroutine(Transition(false));
    }

    /// <summary>
    /// Ends the cut scene without writing tossWon or userBatsFirst to Match.mmd.
    /// </summary>
    public void lostScreenBtn()
    {
        TossCutScene.instance.cutSceneEnded = true;
    }

    public void WatchAdsToBatOrBowlButton()
    {
        Time.timeScale = 1;
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);

        // While the FTUE is active, only the unpause and the click sound happen.
        if (!TutorialManager.IsFTUEActive)
        {
            // The spot name follows which ad button is visible: the bat button gives battingToss,
            // otherwise bowlingToss.
            string location = videoAdButtonForBat.activeSelf ? "battingToss" : "bowlingToss";
            AnalyticsEventSystem.instance.vidoePlace = location;
            AnalyticsEventSystem.instance.adLocation = location;
            AnalyticsEventSystem.instance.adType = "rewardedVideo";
            AnalyticsEventSystem.instance.interstitialAdSpotLocation = location;
            Adscalls.instance.logSpotIndex(location, Adscalls.VIDEO);         
            // Falls back from rewarded video to rewarded interstitial, logging each availability
            // to analytics. A notice is shown when neither is ready or there is no network.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {             
                if (Adscalls.instance.isVideoAdAvailable())
                {
                    AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", location, "yes");
                    AdSystem.instance.showRewardedVideo();
                }
                else if (Adscalls.instance.isInterstitialAdAvailable())
                {
                    Adscalls.instance.logSpotIndex(location, Adscalls.INTERSTITIAL);
                    AnalyticsEventSystem.instance.adType = "interstitial";
                    AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", location, "no");
                    AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", location, "yes");
                    AdSystem.instance.showRewardedInterstitial();
                }
                else
                {
                    AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", location, "no");
                    AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", location, "no");
                    NotificationMessage.nm.ComeAndShow("No Reward Videos Available to show");
                }
            }
            else
            {
                NotificationMessage.nm.ComeAndShow("INTERNET IS NOT AVAILABLE");
            }
        }
    }
}
/// <summary>
/// Serializable so the four Text fields can be assigned as a nested group in the Inspector; set
/// writes each number as its decimal text.
/// </summary>
[System.Serializable]
public class TeamStatsViewInfo
{
    public Text rank;
    public Text wins;
    public Text losses;
    public Text matches;

    public void set(int rank, int wins, int losses, int matches)
    {
        this.rank.text = rank + "";
        this.wins.text = wins + "";
        this.losses.text = losses + "";
        this.matches.text = matches + "";
    }
}
