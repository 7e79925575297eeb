/*
 * Runs the join-tournament matchmaking screen: show reads timing settings from MlAppConfig, starts
 * the BeginSearch coroutine and a countdown, and fills the opponents table with placeholders.
 * BeginSearch polls once per second for the tournament field, which only the success callback
 * registered in show sets. It works in up to three stages: the configured user count, then half of
 * it, then one, cancelling the previous request between stages. searchEnded then either reveals
 * the opponents and opens the leaderboard, or closes the screen through the failure path. The back
 * button only sets tryToCancel, which the polling loops read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MpJoinTournamentScreen : MonoBehaviour
{
    /// <summary>
    /// Handle to the running BeginSearch coroutine, so searchEnded, hide and the failure path can
    /// stop it.
    /// </summary>
    [HideInInspector] public Coroutine searchRoutine;

    int matching4Time;
    int matching2Time;
    int matchingBotTime;
    int wait_for_cancel;

    [HideInInspector] public MpTournament tournament;

    int UITimer;

    Config localConfig;

    public Text heading;
    public GameObject timerGO;
    public Text timerText;
    public Text prizeText;
    public Text entryFeeText;
    public Sprite defaultLogo;
    public Table joinedOpponentsTable;
    public GameObject backButtonGO;

    Coroutine timerRoutine;
    /// <summary>
    /// Set by the back button and cleared in show; it also suppresses the error alert in the
    /// failure path.
    /// </summary>
    bool tryToCancel;

    public void show(Config config)
    {
        // Cleared first, so a cancel from an earlier showing cannot end this search.
        tryToCancel = false;
        localConfig = config;

        gameObject.SetActive(true);
        Debug.Log("show(" + config.name + ")");

        tournament = null;
        // The success callback stores the match in tournament; BeginSearch finds it there on its
        // next one-second poll.
        NkSessionMgr.mgr.SetupMatchmakeListener(config, (MpTournament tournament) => this.success(tournament), (Nakama.INError error) => this.error(error));
        matching4Time = MlAppConfig.config.matching4Time;
        matching2Time = MlAppConfig.config.matching2Time;
        wait_for_cancel = MlAppConfig.config.wait_for_cancel;
        matchingBotTime = MlAppConfig.config.matchingBotTime;

        // If any one value is below 1, all four are replaced together, so a partial config is
        // never mixed with defaults.
        if (matchingBotTime < 1 || wait_for_cancel < 1 || matching4Time < 1 || matching2Time < 1)
        {
            matching4Time = 5;
            matching2Time = 5;
            wait_for_cancel = 5;
            matchingBotTime = 4;
        }

        // Time for the two cancel waits and the final stage is reserved. Any time left over is
        // split between the first two stages in proportion to their configured lengths. Example
        // with the defaults and waiting_duration 40: time_left = 40 - (5*2 + 4) = 26 > 10, so each
        // stage gets (int)(26 * 5/10) = 13 seconds.
        float time_left = config.waiting_duration - (wait_for_cancel * 2 + matchingBotTime);
        if (time_left > (matching4Time + matching2Time))
        {
            int totalMatchingTime = matching4Time + matching2Time;
            matching4Time = (int)(time_left * ((float)matching4Time / totalMatchingTime));
            matching2Time = (int)(time_left * ((float)matching2Time / totalMatchingTime));
        }

        // Countdown length is the sum of every stage and wait; in the example above, 13 + 13 + 10
        // + 4 = 40.
        UITimer = matching2Time + matching4Time + wait_for_cancel * 2 + matchingBotTime;

        searchRoutine = StartCoroutine(BeginSearch(config));

        setUIAtStart();
    }

    public IEnumerator BeginSearch(Config config)
    {
        Debug.Log("BeginSearch()1");
        // StartCoroutine runs this body up to its first yield right away, so waiting one frame
        // lets show run setUIAtStart before the first request goes out.
        yield return 0;
        Debug.Log("BeginSearch()2");

        // First stage asks for the full no_of_user; a request error leaves through the failure
        // path.
        NkSessionMgr.mgr.DoMatchMakingRequest(config.name, config.no_of_user, error =>
        {
            Debug.Log("DoMatchMakingRequest_error1");
            failedToSetUpMatchMakingRequestGoBack();
        });

        Debug.Log("BeginSearch()3");
        while (tournament == null && matching4Time > 0)
        {
            matching4Time--;
            if (tryToCancel)
            {
                // Forcing the counter to -1 ends the loop at once and skips to the cancel step
                // below.
                matching4Time = -1;
                break;
            }
            yield return new WaitForSeconds(1);
        }
        Debug.Log("BeginSearch()4");
        if (tournament == null)
        {
            Debug.Log("BeginSearch()5");
            // If the user is cancelling, the cancel callback ends the search at once instead of
            // waiting out wait_for_cancel.
            NkSessionMgr.mgr.CancelMatchMaking(b =>
            {
                if (tryToCancel)
                {
                    searchEnded();
                }
            }, errr => { });
            yield return new WaitForSeconds(wait_for_cancel);
            Debug.Log("BeginSearch()6");
            if (!tryToCancel && tournament == null)
            {
                Debug.Log("BeginSearch()7");
                // Second stage asks for half the user count, using integer division, so 4 becomes
                // 2 and 5 becomes 2.
                NkSessionMgr.mgr.DoMatchMakingRequest(config.name, config.no_of_user / 2, error =>
                {
                    Debug.Log("DoMatchMakingRequest_error2");
                    failedToSetUpMatchMakingRequestGoBack();
                });

                while (tournament == null && matching2Time > 0)
                {
                    matching2Time--;
                    if (tryToCancel)
                    {
                        matching2Time = -1;
                        break;
                    }
                    yield return new WaitForSeconds(1);
                }

                Debug.Log("BeginSearch()8");
                if (tournament == null)
                {
                    Debug.Log("BeginSearch()9");
                    NkSessionMgr.mgr.CancelMatchMaking(b =>
                    {
                        if (tryToCancel)
                        {
                            searchEnded();
                        }
                    }, errr => { });
                    yield return new WaitForSeconds(wait_for_cancel);
                    if (!tryToCancel && tournament == null)
                    {
                        Debug.Log("BeginSearch()10");
                        // Final stage asks for a single user and lasts matchingBotTime seconds.
                        NkSessionMgr.mgr.DoMatchMakingRequest(config.name, 1, error =>
                        {
                            failedToSetUpMatchMakingRequestGoBack();
                        });
                        while (tournament == null && matchingBotTime > 0)
                        {
                            matchingBotTime--;
                            yield return new WaitForSeconds(1);
                        }
                    }
                }
            }
        }
        Debug.Log("BeginSearch()end");
        // Reached when a tournament is found, when every stage times out, or when the user
        // cancels.
        searchEnded();
    }

    public void searchEnded()
    {
        if (searchRoutine != null)
        {
            // Stops BeginSearch even when called from a cancel callback while the coroutine is
            // still waiting.
            StopCoroutine(searchRoutine);
        }
        if (tournament != null)
        {
            // The reveal runs as its own coroutine, so stopping searchRoutine does not stop it.
            StartCoroutine(setUIData(tournament.strategy));
            Debug.Log(">>>>>>>>>>>>" + JsonUtility.ToJson(AllPlayerData.allPlayerInfos.Keys));
            tournament.getStrategy(NkSessionMgr.mgr.userId).bowling_order.Where(x => AllPlayerData.allPlayerInfos[x].role == "BOWLER").Count().ToString();
        }
        else
        {
            // No match at this point counts as a failure.
            failedToSetUpMatchMakingRequestGoBack();
        }
    }


    public void success(MpTournament tournament)
    {
        Debug.Log("success()" + JsonUtility.ToJson(tournament));
        // Sets the field that the BeginSearch loops poll.
        this.tournament = tournament;

        if (MPWallet.instance != null)
        {
            MPWallet.instance.fetchMPWallet();
        }
    }

    public void error(Nakama.INError error)
    {
        Debug.Log("error() code" + error.Code + " msg:" + error.Message);
        // Only this one message gets an alert; every other error is only logged.
        if (error.Message == "insuffecientBots")
        {
            ModalPanel.Instance().Alert("Server Error", "please try again after some time", () => { }, "OKAY");
        }
    }

    //close this screen
    public void hide()
    {
        Debug.Log("hide()");

        // Both coroutines are stopped and their handles cleared, so later calls do not stop stale
        // handles.
        if (searchRoutine != null)
        {
            StopCoroutine(searchRoutine);
            searchRoutine = null;
        }
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
            timerRoutine = null;
        }
        gameObject.SetActive(false);
    }

    //somy error occured close this screen
    public void failedToSetUpMatchMakingRequestGoBack()
    {
        Debug.Log("failedToSetUpMatchMakingRequestGoBack");
        if (searchRoutine != null)
        {
            StopCoroutine(searchRoutine);
            searchRoutine = null;
        }

        hide();

        // Resets the dashboard's screen marker only while the dashboard is visible.
        if (LoadMPDashBoardScreen.instance.gameObject.activeSelf)
        {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
        // A failure caused by the user cancelling closes the screen without showing an alert.
        if (!tryToCancel)
        {
            ModalPanel.Instance().Alert("Some error occured try after some time", () => { }, "OKAY");
        }
    }

    //set UI that doesn't fecth data from any where
    void setUIAtStart()
    {
        // The countdown starts together with the placeholder rows and runs on its own, separate
        // from the search stages.
        timerRoutine = StartCoroutine(showTimer());

        heading.text = localConfig.name.ToUpper();
        prizeText.text = localConfig.total_pot.ToString();
        entryFeeText.text = "ENTRY FEE: " + localConfig.entry_fee;

        joinedOpponentsTable.setTexts(0, "YOU", NkSessionMgr.mgr.profile.team_name);
        joinedOpponentsTable.texts[0].texts[2].gameObject.SetActive(false);
        joinedOpponentsTable.setImages(0, LogoUtil.getLogo(NkSessionMgr.mgr.profile.team_logo));

        // Rows 1 to 3 start as placeholders, so the table expects at least four rows.
        for (int i = 1; i < 4; i++)
        {
            joinedOpponentsTable.setTexts(i, "OPPONENT " + i, "");
            joinedOpponentsTable.setImages(i, defaultLogo);
            joinedOpponentsTable.images[i].images[1].gameObject.SetActive(false);
        }
    }

    //after match found this will run
    IEnumerator setUIData(List<StrategyMP> strategies)
    {
        yield return 0;
        // i walks every strategy, while j is the next free opponent row; it moves forward only for
        // entries whose user_id is not the local user's, so the player's own entry never replaces
        // row 0.
        for (int i = 0, j = 1; i < strategies.Count; i++)
        {
            if (strategies[i].user_id != NkSessionMgr.mgr.userId)
            {
                joinedOpponentsTable.setTexts(j, "OPPONENT " + j, strategies[i].team_name);
                joinedOpponentsTable.setImages(j, LogoUtil.getLogo(strategies[i].team_logo));
                joinedOpponentsTable.texts[j].texts[2].gameObject.SetActive(false);
                joinedOpponentsTable.images[j].images[1].gameObject.SetActive(true);
                // Reveals one opponent every 0.4 seconds.
                yield return new WaitForSeconds(0.4f);
                j++;
            }
        }
        // The screen closes only after the last opponent has been revealed, and then the
        // leaderboard opens.
        hide();
        InstantiateMPLeaderBoardScreen.instance.InstantiatePrefab(tournament, 1);
    }

    //this changes the time on UI
    IEnumerator showTimer()
    {
        timerGO.SetActive(true);
        timerText.gameObject.SetActive(true);
        while (UITimer > 0)
        {
            // The value is decremented before it is shown, so a 40-second timer first displays 39
            // and ends on 0.
            UITimer--;
            timerText.text = UITimer.ToString();
            yield return new WaitForSeconds(1);
        }
        timerGO.SetActive(false);
        timerText.gameObject.SetActive(false);
    }

    public void backButtonPresed()
    {
        // The search sees this flag on its next one-second check, or when a cancel callback
        // arrives.
        tryToCancel = true;
    }

}
