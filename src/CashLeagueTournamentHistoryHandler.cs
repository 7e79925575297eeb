/*
 * Fetches the user's contest history and shows it as a list of detail rows.
 * getECLTournamentHistoryApiCall goes through NoInternetHandler to ECLTournamentHistoryApiCall and
 * then TounrnamentHistoryApi, which runs the API coroutine. On success the result is stored on
 * CashLeagueApiHandler, campaigns are updated with the payload's endedContestId, and a non-empty
 * history opens the panel, whose view generation reads that stored result back. Error codes choose
 * between no action, a no-records alert, the server's own message or a retry prompt.
 */
using UnityEngine;
using UnityEngine.Events;

public class CashLeagueTournamentHistoryHandler : MonoBehaviour
{
    public static CashLeagueTournamentHistoryHandler instance;
    public GameObject tournamentHistoryPanel;
    public GameObject content;

    [SerializeField] private CashLeagueTournamentHistoryDetail detail;

    void Start()
    {
        instance = this;
    }
    void DestroyOldELements()
    {
        // Destroy is deferred until the end of the frame, so childCount stays fixed during the
        // loop.
        for (int i = 0; i < content.transform.childCount; i++)
        {
            Destroy(content.transform.GetChild(i).gameObject);
        }
    }
    #region View GENERATIONS

    public void GenerateViewForTournamentHistory()
    {
        DestroyOldELements();

        // Builds one row per stored contest in payload order; the API callback must have stored
        // the history first.
        for (int i = 0; i < CashLeagueApiHandler.instance.cashLeagueTournamentHistory.Result.payload.contestHistory.Length; i++)
        {
            CashLeagueTournamentHistoryDetail _detail = Instantiate(detail, content.transform);

            _detail.Set(CashLeagueApiHandler.instance.cashLeagueTournamentHistory.Result.payload.contestHistory[i]);
        }
    }
    #endregion

    #region BUTTON_EVENTS
    public void EnableTournamentHistory()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.CONTESTHISTORYSCREEN;
        tournamentHistoryPanel.SetActive(true);
        GenerateViewForTournamentHistory();
    }

    public void DisableTournamentHistory()
    {
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
        Debug.LogError("DisableTournamentHistory()===");
        PvpLoadingScreen.instance.Hide();
        tournamentHistoryPanel.SetActive(false);
        ECLDashboard.instance.CampaignScreen.SetActive(true);
    }
    #endregion

    #region API
    public void getECLTournamentHistoryApiCall()
    {
        // Passes the real call, a callback that re-enters this method and an empty action, along
        // with the no-internet heading and message.
        NoInternetHandler.NoInternetHandlerChoice(ECLTournamentHistoryApiCall, () => getECLTournamentHistoryApiCall(), () =>
        {

        }, WebRequestConstants.no_internet_heading, WebRequestConstants.no_internet_message, true);
    }

    public void ECLTournamentHistoryApiCall()
    {
        TounrnamentHistoryApi();
    }

    public async void TounrnamentHistoryApi()
    {
        System.TimeSpan waitingTime = System.TimeSpan.FromSeconds(0);
        // Task.Delay with a zero span returns an already completed task, so the await continues at
        // once and the coroutine starts within this same call.
        await System.Threading.Tasks.Task.Delay(waitingTime);
        // StartCoroutine runs on this component, so deactivating its object stops the request and
        // its callbacks.
        StartCoroutine(CashLeagueApiHandler.instance.tourHistoryCashLeague(CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileID,
            10, CashLeagueContestHandler.instance.userProfile.Result.payload.access_token, CashLeagueContestHandler.instance.userProfile.Result.payload.userID,
        (CLContestHistoryData callback) =>
        {

            // A null result does nothing here, leaving the loading screen as it was.
            if (callback != null)
            {
                PvpLoadingScreen.instance.Hide();

                CashLeagueApiHandler.instance.cashLeagueTournamentHistory = callback;
                CashLeagueContestHandler.instance.UpdateCampaigns(callback.Result.payload.endedContestId);

                // An empty history still replaces the stored result and updates the campaigns, but
                // only an alert is shown and the panel stays closed.
                if (callback.Result.payload.contestHistory.Length != 0)
                {
                    EnableTournamentHistory();
                }
                else
                {
                    ModalPanel.Instance().Alert("NO RECORDS FOUND", "You have not played any contests yet.", () => { }, "OK");
                    return;
                }
            }
        },
        (ECLError isError) =>
        {
            if (isError.isError)
            {
                // Error code 290 takes no action.
                if (isError.errorCode == 290)
                {

                }
                else
                {
                    switch (isError.errorCode)
                    {
                        case ECLError.ECLError471:
                            {
                                PvpLoadingScreen.instance.Hide();
                                ModalPanel.Instance().Alert("NO RECORDS FOUND", "You have not played any contests yet.", () =>
                                {
                                    DisableTournamentHistory();
                                }, "OK");
                                break;
                            }

                        case ECLError.NumberError1001:
                            {
                                PvpLoadingScreen.instance.Hide();
                                ModalPanel.Instance().Alert(isError.messageHeading, isError.errorMsg, () =>
                                   {

                                   }, "OK");
                                break;
                            }
                        default:
                            {
                                // Retry re-runs the call. The loading screen is hidden at once
                                // either way, and again if the user declines.
                                NoInternetHandler.NoResponseHandler(
               () =>
               {
                   ECLTournamentHistoryApiCall();
               },
               () =>
               {
                   PvpLoadingScreen.instance.Hide();
               }, WebRequestConstants.network_or_server_retry_heading, WebRequestConstants.network_or_server_retry_msg);
                                PvpLoadingScreen.instance.Hide();
                                break;
                            }
                    }



                }
            }
        }));
    }
    #endregion
}
