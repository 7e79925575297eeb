/*
 * Runs the cash league wallet as chains of server calls, each started as a coroutine on this
 * component with ids and the access token read from the logged-in profile. Success callbacks hide
 * the loading screen, store the reply and open the next panel; failures go to ShowError, except
 * PIN checks, which show server errors inside the PIN panel. Opening the wallet always takes the
 * same order: the PIN is asked, checked, and only then are balances fetched. A withdrawal needs
 * four calls, verify UPI, UPI status, initiate payment, payment status, with withdrawAmount and
 * upiCustomerName carrying values between them. Every panel change also writes
 * CashLeagueContestHandler's currentScreen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The cash league wallet: PIN setup, PIN check and recovery, balances, transaction history, UPI
/// payouts, referrals and the hall of fame fetch. Every server call goes through
/// CashLeagueApiHandler with the logged-in profile.
/// </summary>
public class WalletManager : MonoBehaviour
{
    public static WalletManager instance;

    /// <summary>
    /// True while the balances must come from the server again (set on logout, cleared on login).
    /// </summary>
    public bool isWalletApiCall = true;
    /// <summary>
    /// Only set here, by OnClickRefresh, before the reward notice is asked; this class never clears
    /// it.
    /// </summary>
    public bool isTapOnRefreshButton;
    /// <summary>
    /// True while the transaction history is open; HideTransactionDetails reads it to choose the
    /// screen it returns to.
    /// </summary>
    public bool isTapOnTransactionHistoryScreen;

    [Header("Panels")]
    public GameObject walletSetupPanel;
    public GameObject walletLoginPanel;
    public GameObject pinRecoveryPanel;
    public GameObject walletPanel;
    public GameObject transactionHistoryPanel;
    public GameObject transactionDetailsPanel;
    public GameObject tournamentDetailsPanel;
    public GameObject transactionInfoPanel;
    public GameObject confirmationPanel;
    public GameObject referralPanel;
    public GameObject referralHistoryPanel;

    [Header("Inputs")]
    public TMP_InputField Txt_setupPin;
    public TMP_InputField Txt_confirmPin;
    public TMP_InputField Txt_recoveryEmail;
    public TMP_InputField Txt_loginPin;
    public TMP_InputField Txt_forgotPinEmail;
    public TMP_InputField Txt_upiId;
    public TMP_InputField Txt_withdrawAmount;

    [Header("Texts")]
    public TMP_Text Txt_currentBalance;
    public TMP_Text Txt_allTimeBalance;
    public TMP_Text Txt_referralWinnings;
    public TMP_Text Txt_pinError;
    public TMP_Text Txt_withdrawError;
    public TMP_Text Txt_beneficiaryName;
    public TMP_Text Txt_transactionStatus;
    public TMP_Text Txt_referCode;
    public TMP_Text Txt_totalReferrals;

    /// <summary>
    /// Rupee amounts shown with a ₹ prefix; within this class they change only through
    /// setWalletBalances, which also copies them onto the profile.
    /// </summary>
    public int walletCurrentBalance;
    public int walletAllTimeBalance;
    public int totalReferralWinningCash;

    /// <summary>
    /// Both arrays start empty and are replaced by server lists; a null list from the server
    /// becomes an empty array, so readers need no null check.
    /// </summary>
    public CashLeagueTransaction[] transactions = new CashLeagueTransaction[0];
    public ReferralhistoryData[] referralHistory = new ReferralhistoryData[0];
    /// <summary>
    /// Holds the name from the UPI status reply between OnClickWithdraw and OnClickConfirmPayment,
    /// which sends it with the payout.
    /// </summary>
    public string upiCustomerName;
    public string referCode;


    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Walks the chain on every access, so each call uses the current login; if any link is null,
    /// the access throws a NullReferenceException.
    /// </summary>
    LoginECLProfileData Profile { get { return CashLeagueContestHandler.instance.userProfile.Result.payload; } }

    public int GetCurrentBalance()
    {
        return walletCurrentBalance;
    }

    /// <summary>
    /// Keeps the local fields and the profile payload equal. OnClickConfirmPayment passes the
    /// stored all-time and referral values back in, so only the current balance changes there.
    /// </summary>
    public void setWalletBalances(int allTimeBalance, int currentBalance, int referralWinningCash)
    {
        walletAllTimeBalance = allTimeBalance;
        walletCurrentBalance = currentBalance;
        totalReferralWinningCash = referralWinningCash;
        Profile.walletAllTimeBalance = allTimeBalance;
        Profile.walletCurrentBalance = currentBalance;
        Profile.totalReferralWinningCash = referralWinningCash;
    }

    /// <summary>
    /// Writes the balances into the wallet screen; showWallet also opens it.
    /// </summary>
    public void UpdateWalletdashboardUI(bool showWallet)
    {
        // The integers are concatenated as they are: 250 shows as "₹250", with no separators or
        // decimals.
        Txt_currentBalance.text = "₹" + walletCurrentBalance;
        Txt_allTimeBalance.text = "₹" + walletAllTimeBalance;
        Txt_referralWinnings.text = "₹" + totalReferralWinningCash;
        if (showWallet)
        {
            walletPanel.SetActive(true);
            ECLDashboard.instance.CampaignScreen.SetActive(false);
            CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETSCREEN;
        }
    }

    /// <summary>
    /// The loading screen is hidden first, even when there is no error. A null or non-error value
    /// then returns quietly. The network or server code gets a modal alert with the heading, and
    /// any other code gets a short notification.
    /// </summary>
    void ShowError(ECLError error)
    {
        PvpLoadingScreen.instance.Hide();
        if (error == null || !error.isError) return;
        MyDebug._log("Wallet error " + error.errorCode + " " + error.errorMsg);
        if (error.errorCode == WebRequestConstants.network_or_server_error_code)
        {
            ModalPanel.Instance().Alert(error.messageHeading, error.errorMsg, () => { }, "OK");
        }
        else
        {
            NotificationMessage.nm.ComeAndShow(error.errorMsg);
        }
    }

    #region PIN setup
    public void ShowWalletSetup()
    {
        Txt_setupPin.text = "";
        Txt_confirmPin.text = "";
        Txt_recoveryEmail.text = Profile.pinrecoveryEmail ?? "";
        Txt_pinError.text = "";
        walletSetupPanel.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.SETUPPINPOPUP;
    }

    public void CloseWalletSetup()
    {
        walletSetupPanel.SetActive(false);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
    }

    /// <summary>
    /// Sets the PIN, typed twice alike, with a recovery email; the server rules on them.
    /// </summary>
    public void OnClickSetPin()
    {
        string pin = Txt_setupPin.text;
        // Only equality is tested here, so two empty fields pass and the server rules on length
        // and content.
        if (pin != Txt_confirmPin.text)
        {
            Txt_pinError.text = "PINS DO NOT MATCH";
            return;
        }
        Txt_pinError.text = "";
        PvpLoadingScreen.instance.Show();
        // Read before the call, so the profile stores the address actually sent even if the field
        // is edited while the request runs.
        string recoveryEmail = Txt_recoveryEmail.text;
        StartCoroutine(CashLeagueApiHandler.instance.setPinCashLeague(pin, Profile.googleplayProfileEmail, recoveryEmail,
            Profile.googleplayProfileID, Profile.access_token, Profile.userID, (CashLeagueSetupPin callback) =>
            {
                if (callback != null)
                {
                    PvpLoadingScreen.instance.Hide();
                    Profile.walletPinStatus = true;
                    Profile.pinrecoveryEmail = recoveryEmail;
                    CloseWalletSetup();
                    NotificationMessage.nm.ComeAndShow("WALLET PIN SET.");
                    // After a new PIN the user goes straight to the PIN prompt, so the wallet
                    // opens only through a PIN check.
                    getECLWalletApiCall();
                }
            }, ShowError));
    }
    #endregion

    #region PIN check
    /// <summary>
    /// Opens the wallet: the PIN is asked first.
    /// </summary>
    public void getECLWalletApiCall()
    {
        // Cleared on every opening so an earlier entry or error message is not shown again.
        Txt_loginPin.text = "";
        Txt_pinError.text = "";
        walletLoginPanel.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETPINPOPUP;
    }

    public void CloseLoginScreen()
    {
        walletLoginPanel.SetActive(false);
        Txt_loginPin.text = "";
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
    }

    public void OnClickCheckPin()
    {
        string pin = Txt_loginPin.text;
        PvpLoadingScreen.instance.Show();
        StartCoroutine(CashLeagueApiHandler.instance.checkPinCashLeague(pin, Profile.googleplayProfileEmail, Profile.googleplayProfileID,
            Profile.access_token, Profile.userID, (CashLeagueCheckPin callback) =>
            {
                if (callback == null) return;
                // A wrong PIN keeps the panel open with a message. A right one closes it and keeps
                // the loading screen up until WalletApi's reply hides it.
                if (!callback.Result.pinValidationStatus)
                {
                    PvpLoadingScreen.instance.Hide();
                    Txt_pinError.text = "WRONG PIN";
                    return;
                }
                Txt_pinError.text = "";
                walletLoginPanel.SetActive(false);
                Txt_loginPin.text = "";
                WalletApi();
            }, (ECLError error) =>
            {
                // Server-side rejections (any error code but the network or server one) appear in
                // the PIN panel as its error text; network failures and null go to ShowError's
                // alert.
                if (error != null && error.isError && error.errorCode != WebRequestConstants.network_or_server_error_code)
                {
                    PvpLoadingScreen.instance.Hide();
                    Txt_pinError.text = error.errorMsg;
                    return;
                }
                ShowError(error);
            }));
    }

    void WalletApi()
    {
        StartCoroutine(CashLeagueApiHandler.instance.walletCashLeague(Profile.googleplayProfileID, Profile.access_token, Profile.userID,
            (CashLeagueWallet callback) =>
            {
                if (callback == null) return;
                PvpLoadingScreen.instance.Hide();
                // The whole reply is kept on the API handler; the three balances are then copied
                // into both stored copies before the wallet screen opens.
                CashLeagueApiHandler.instance.walletResponseData = callback;
                // Cleared only here, after a fetched balance arrives.
                isWalletApiCall = false;
                setWalletBalances(callback.Result.payload.walletAllTimeBalance, callback.Result.payload.walletCurrentBalance, callback.Result.payload.totalReferralWinningCash);
                UpdateWalletdashboardUI(true);
            }, ShowError));
    }

    public void CloseWallet()
    {
        walletPanel.SetActive(false);
        // The login panel is hidden as well, in case the wallet is closed while it is still up.
        walletLoginPanel.SetActive(false);
        ECLDashboard.instance.CampaignScreen.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.DASHBOARD;
    }

    /// <summary>
    /// Asks the reward notice again; the balances change only when the server's differ.
    /// </summary>
    public void OnClickRefresh()
    {
        isTapOnRefreshButton = true;
        PvpLoadingScreen.instance.Show();
        // The balances change only if the reward notice reply carries new ones; the flag lets that
        // path know the request came from this button.
        CashLeagueContestHandler.instance.getRewardNotificationApi();
    }
    #endregion

    #region PIN recovery
    public void OnClickForgotPin()
    {
        walletLoginPanel.SetActive(false);
        // Pre-filled with the stored recovery address, or left empty when there is none.
        Txt_forgotPinEmail.text = Profile.pinrecoveryEmail ?? "";
        pinRecoveryPanel.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.RECOVERPINPOPUP;
    }

    public void OnClickSendPinRecovery()
    {
        PvpLoadingScreen.instance.Show();
        StartCoroutine(CashLeagueApiHandler.instance.forgotPinCashLeague(Profile.googleplayProfileEmail, Txt_forgotPinEmail.text,
            Profile.googleplayProfileID, Profile.access_token, Profile.userID, (CashLeagueForgotPin callback) =>
            {
                if (callback == null) return;
                PvpLoadingScreen.instance.Hide();
                NotificationMessage.nm.ComeAndShow("KINDLY CHECK YOUR MAIL.");
                // On success the user is sent back to the PIN prompt, not to the dashboard.
                ClosePinRecoveyScreen();
            }, ShowError));
    }

    public void ClosePinRecoveyScreen()
    {
        pinRecoveryPanel.SetActive(false);
        walletLoginPanel.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETPINPOPUP;
    }
    #endregion

    #region Transactions
    public void OnClickTransactionHistory()
    {
        PvpLoadingScreen.instance.Show();
        StartCoroutine(CashLeagueApiHandler.instance.transHistoryCashLeague(Profile.googleplayProfileID, 10, Profile.access_token, Profile.userID,
            (CashLeagueTransactionHistoryRoot callback) =>
            {
                if (callback == null) return;
                PvpLoadingScreen.instance.Hide();
                CashLeagueApiHandler.instance.cashLeagueTransactionHistory = callback;
                // The reply is kept whole on the API handler, and the array alone is kept here.
                transactions = callback.Result.payload.transactions ?? new CashLeagueTransaction[0];
                transactionHistoryPanel.SetActive(true);
                isTapOnTransactionHistoryScreen = true;
                CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETHISTORYSCREEN;
            }, ShowError));
    }

    public void CloseTransactionHistory()
    {
        transactionHistoryPanel.SetActive(false);
        isTapOnTransactionHistoryScreen = false;
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETSCREEN;
    }

    public void HideTransactionDetails()
    {
        transactionDetailsPanel.SetActive(false);
        // Details opened from the history list return there; details opened after a payment return
        // to the wallet screen.
        CashLeagueContestHandler.instance.currentScreen = isTapOnTransactionHistoryScreen ? ECLScreenNames.WALLETHISTORYSCREEN : ECLScreenNames.WALLETSCREEN;
    }

    public void HideTournamentDetails()
    {
        tournamentDetailsPanel.SetActive(false);
    }

    public void ShowTransactionInfoPanel()
    {
        transactionInfoPanel.SetActive(true);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.TRANSACTIONCHARGESPOPUP;
    }

    public void HideTransactionInfoPanel()
    {
        transactionInfoPanel.SetActive(false);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETSCREEN;
    }
    #endregion

    #region UPI payout
    /// <summary>
    /// Set by OnClickWithdraw's parse and read again by OnClickConfirmPayment, so the confirmed
    /// amount is the one parsed before verification.
    /// </summary>
    int withdrawAmount;

    /// <summary>
    /// Starts a withdrawal: the amount must be positive and within the balance, then the UPI id is
    /// verified and its holder's name shown for confirmation.
    /// </summary>
    public void OnClickWithdraw()
    {
        Txt_withdrawError.text = "";
        // Text that is not a whole number, such as "", "12.5" or "abc", stops here with a message
        // and no server call; "500" gives 500.
        if (!int.TryParse(Txt_withdrawAmount.text, out withdrawAmount))
        {
            Txt_withdrawError.text = "ENTER AN AMOUNT";
            return;
        }
        // Read once and captured by both nested callbacks, so the status check uses the same id as
        // the verify call.
        string upi = Txt_upiId.text;
        PvpLoadingScreen.instance.Show();
        StartCoroutine(CashLeagueApiHandler.instance.verifyUPICashLeague(Profile.googleplayProfileID, upi, Profile.access_token, Profile.userID,
            (VerifyPaymentRoot callback) =>
            {
                if (callback == null) return;
                CashLeagueApiHandler.instance.verifyPaymentResponseData = callback;
                // The second call needs the lookUpCode from the first reply; the loading screen
                // stays up across both calls.
                StartCoroutine(CashLeagueApiHandler.instance.verifyUPIStatusCashLeague(Profile.googleplayProfileID, upi, callback.Result.payload.lookUpCode,
                    Profile.access_token, Profile.userID, (VerifyUpiStatus status) =>
                    {
                        if (status == null) return;
                        PvpLoadingScreen.instance.Hide();
                        CashLeagueApiHandler.instance.verifyStatusResponseData = status;
                        // An id the server does not validate gets an alert, and the confirmation
                        // panel is not opened.
                        if (!status.Result.payload.upiValidationStatus)
                        {
                            ModalPanel.Instance().Alert(WebRequestConstants.upi_verification_failed_heading, WebRequestConstants.upi_verification_failed_msg, () => { }, "OK");
                            return;
                        }
                        upiCustomerName = status.Result.payload.customerName;
                        Txt_beneficiaryName.text = upiCustomerName;
                        confirmationPanel.SetActive(true);
                        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.CONFIRMACOUNTNUMBERPOPUP;
                    }, ShowError));
            }, ShowError));
    }

    public void CancelConfirmation()
    {
        confirmationPanel.SetActive(false);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETSCREEN;
    }

    /// <summary>
    /// Sends the confirmed payout and then asks its status; the balances follow the server's answer.
    /// </summary>
    public void OnClickConfirmPayment()
    {
        confirmationPanel.SetActive(false);
        // The id is read from the field again at confirmation, not taken from the verification
        // step.
        string upi = Txt_upiId.text;
        PvpLoadingScreen.instance.Show();
        // The amount is sent as text in two positions with "0" between; 500 goes as "500", "0",
        // "500".
        StartCoroutine(CashLeagueApiHandler.instance.initiatePaymentCashLeague(Profile.googleplayProfileID, upi, "", "",
            withdrawAmount.ToString(), "0", withdrawAmount.ToString(), upiCustomerName, Profile.access_token, Profile.userID,
            (InitiatePaymentRoot callback) =>
            {
                if (callback == null) return;
                CashLeagueApiHandler.instance.initiatePaymentResponseData = callback;
                // A reply the server marks unsuccessful but passes on (a payout still in process) only shows its message.
                if (!callback.Result.success)
                {
                    PvpLoadingScreen.instance.Hide();
                    NotificationMessage.nm.ComeAndShow(callback.Result.errorMsg);
                    return;
                }
                // The status call is keyed by the transactionType and transactionId from the first
                // reply.
                StartCoroutine(CashLeagueApiHandler.instance.initiatePaymentStatusCashLeague(Profile.googleplayProfileID, upi, upiCustomerName,
                    callback.Result.payload.transactionType, callback.Result.payload.transactionId, "", "", Profile.access_token, Profile.userID,
                    (InitiatePaymentStatus status) =>
                    {
                        if (status == null) return;
                        PvpLoadingScreen.instance.Hide();
                        CashLeagueApiHandler.instance.initiatePaymentStatusResponseData = status;
                        if (!status.Result.success)
                        {
                            NotificationMessage.nm.ComeAndShow(status.Result.errorMsg);
                            return;
                        }
                        // Only the current balance is taken from the status reply; the all-time
                        // and referral amounts are passed back unchanged.
                        setWalletBalances(walletAllTimeBalance, status.Result.payload.walletCurrentBalance, totalReferralWinningCash);
                        UpdateWalletdashboardUI(false);
                        Txt_transactionStatus.text = status.Result.payload.status;
                        // The amount field is cleared only after a successful payout, so a failed
                        // attempt keeps the typed amount.
                        Txt_withdrawAmount.text = "";
                        transactionDetailsPanel.SetActive(true);
                        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.TRANSACTIONDETAILSAFTERPAYMENT;
                    }, ShowError));
            }, ShowError));
    }
    #endregion

    #region Referrals
    public void showReferralPanel()
    {
        PvpLoadingScreen.instance.Show();
        // Here the user id comes before the access token, unlike the order used by the other calls
        // in this class.
        StartCoroutine(CashLeagueApiHandler.instance.CashLeagueReferralInfo(Profile.googleplayProfileID, Profile.userID, Profile.access_token,
            (CashLeagueReferralInfoRoot callback) =>
            {
                if (callback == null) return;
                PvpLoadingScreen.instance.Hide();
                referCode = callback.Result.payload.referCode;
                Txt_referCode.text = referCode;
                Txt_totalReferrals.text = callback.Result.payload.totalReferrals.ToString();
                referralPanel.SetActive(true);
                CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.SHAREEARNSCREEN;
            }, ShowError));
    }

    public void hideReferralPanel()
    {
        referralPanel.SetActive(false);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.WALLETSCREEN;
    }

    public void showReferralTransactionScreen()
    {
        PvpLoadingScreen.instance.Show();
        // The count is passed as the string "10" here, while the transaction and hall of fame
        // calls pass the integer 10.
        StartCoroutine(CashLeagueApiHandler.instance.CashLeagueGetReferralHistory(Profile.googleplayProfileID, Profile.userID, "10", Profile.access_token,
            (CashLeagueReferralHistoryRoot callback) =>
            {
                if (callback == null) return;
                PvpLoadingScreen.instance.Hide();
                // A missing list becomes an empty array, so the history panel can be shown with no
                // entries.
                referralHistory = callback.Result.payload.ReferralHistory ?? new ReferralhistoryData[0];
                referralHistoryPanel.SetActive(true);
                CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.SHAREHISTORYSCREEN;
            }, ShowError));
    }

    public void backFromReferralTransactionScreen()
    {
        referralHistoryPanel.SetActive(false);
        CashLeagueContestHandler.instance.currentScreen = ECLScreenNames.SHAREEARNSCREEN;
    }
    #endregion

    public void getECLHallOfFameApiCall()
    {
        PvpLoadingScreen.instance.Show();
        StartCoroutine(CashLeagueApiHandler.instance.hallOfFameCashLeague(Profile.googleplayProfileID, 10, Profile.access_token, Profile.userID,
            (CashLeagueHallOfFame callback) =>
            {
                if (callback == null) return;
                PvpLoadingScreen.instance.Hide();
                // The reply is stored on the API handler before CLHallOfFame is enabled, so it is
                // in place when the hall of fame screen turns on.
                CashLeagueApiHandler.instance.cashLeagueHallOfFame = callback;
                CLHallOfFame.instance.EnableHallOfFame();
            }, ShowError));
    }
}
