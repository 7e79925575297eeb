using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Networking;
using System.Text;
using System;
/// <summary>
/// A MonoBehaviour so that it can sit on the scene object getInstance looks up by name. Its request
/// methods return IEnumerator, so none of their code runs until a caller starts them with
/// StartCoroutine or iterates them. The data callback and the error callback are both required:
/// each method invokes both without a null check, so passing null throws on the first path that
/// reaches the missing one.
/// </summary>
public class CashLeagueApiHandler : MonoBehaviour
{
    /// <summary>
    /// Shared handle for this component. Awake fills it, and getInstance fills it on demand if it
    /// is still null.
    /// </summary>
    public static CashLeagueApiHandler instance;
    /// <summary>
    /// Each Awake overwrites the static field. If several objects carry this component, the last
    /// one to wake is the one that instance refers to.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns the cached component, or looks it up when the cache is empty. An example is a call
    /// made before any Awake has run.
    /// </summary>
    public static CashLeagueApiHandler getInstance()
    {
        if (instance == null)
        {
            // GameObject.Find only sees active objects, and it returns null when no object has
            // this exact name, so GetComponent then throws. If the object exists but has no
            // CashLeagueHandler component, instance stays null and the next call searches again.
            instance = GameObject.Find("CashLeagueManager").GetComponent<CashLeagueApiHandler>();
        }
        return instance;
    }
    /// <summary>
    /// Fetches the locking status and hands only Result.payload to the first callback, not the
    /// whole response. On success the error callback is called first with isError false, then the
    /// payload callback. A caller must therefore read isError, rather than treating any call of the
    /// error callback as a failure.
    /// </summary>
    public IEnumerator getLockingStatus(Action<LockingSystemPayload> LockingPayload, Action<ECLError> eclErrorCallBack)
    {
        // The empty dictionary and empty user id mean the body carries only the GameAPIs identity
        // values. No player data is sent for this call.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>() { }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal,GameAPIs.packageNameVal,"");
        string reqJSON = "";
        // Serialization sits in its own try so that a failure here stops the coroutine before any
        // network traffic. Such a failure reports invalid_Request_Data first and then a null
        // payload.
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            LockingPayload.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.eclLocking, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        // The access_token header is sent with an empty value, because no token is passed into
        // this method.
        request.SetRequestHeader("access_token", "");
        // UnityWebRequest.timeout is in seconds. A reply slower than 30 seconds aborts the
        // request, which then takes the network-failure branch below.
        request.timeout = 30;
        // Suspends the coroutine until the request finishes. It resumes on a later frame, so
        // callbacks always arrive asynchronously relative to the StartCoroutine call.
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        // Only connection-level failure is checked here. An HTTP error status, such as a 500 with
        // an HTML body, still goes into the parsing branch, and an unreadable body there ends in
        // the catch.
        if (request.isNetworkError == false)
        {
            try
            {
                // Newtonsoft returns null for an empty body, so reading Result on the next line
                // throws. That sends an empty reply to the catch, just like malformed JSON or a
                // missing Result object.
                LockingStatusResult getLockingResult = JsonConvert.DeserializeObject<LockingStatusResult>(jsonResultRequest);
                // When the server replies with success false, its own errorMsg and errorCode are
                // passed through unchanged with isError true, and the payload callback gets null.
                if (!getLockingResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, getLockingResult.Result.errorMsg, code: getLockingResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    LockingPayload.Invoke(null);
                    yield break;
                }
                else
                {
                    // On success the server's message and code still go to the error callback,
                    // marked isError false. This lets the caller show a success notice before it
                    // receives the payload.
                    ECLError error = new ECLError(isError: false, getLockingResult.Result.errorMsg, code: getLockingResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    LockingPayload.Invoke(getLockingResult.Result.payload);
                    yield break;
                }
            }
            catch (Exception e)
            {
                // For an unreadable reply, the PvP loading screen is hidden before any callback
                // runs. A generic server error with a heading is then sent, after the null
                // payload.
                PvpLoadingScreen.instance.Hide();
                LockingPayload.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            // A network failure uses the same network_or_server_error_code as the unreadable-reply
            // branch. Callers can tell the two apart only by the no-internet message and heading,
            // not by the code.
            LockingPayload.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }
    /// <summary>
    /// Public instances of each response type, created when the component is constructed so that
    /// they are non-null on a new component. The request methods below deliver their results
    /// through callbacks rather than by writing to these fields.
    /// </summary>
    public CashLeagueCheckPin checkPinResponseData = new CashLeagueCheckPin();
    public CashLeagueSetupPin setPinResponseData = new CashLeagueSetupPin();
    public CashLeagueForgotPin forgotPinResponseData = new CashLeagueForgotPin();
    public CashLeagueWallet walletResponseData = new CashLeagueWallet();
    public CashLeagueTransactionHistoryRoot cashLeagueTransactionHistory = new CashLeagueTransactionHistoryRoot();
    public CLContestHistoryData cashLeagueTournamentHistory = new CLContestHistoryData();
    public CashLeagueHallOfFame cashLeagueHallOfFame = new CashLeagueHallOfFame();
    public VerifyPaymentRoot verifyPaymentResponseData = new VerifyPaymentRoot();
    public VerifyUpiStatus verifyStatusResponseData = new VerifyUpiStatus();
    public InitiatePaymentRoot initiatePaymentResponseData = new InitiatePaymentRoot();
    public InitiatePaymentStatus initiatePaymentStatusResponseData = new InitiatePaymentStatus();


    /// <summary>
    /// Logs in with the Google Play profile details and an access code. Unlike the other calls, it
    /// uses the ECLRequestPostDataWithDict envelope, which takes no user id, and it sends no
    /// access_token header. Its data callback takes two arguments: the full login response and a
    /// SuccesCodeResponse. Both arguments are null on every failure path.
    /// </summary>
    public IEnumerator loginCashLeague(string accessCode,
        string googleplayProfileId, string googleplayProfileName,
        string googleplayProfileEmail, string googleResponseData,
        Action<CashLeagueLogin, SuccesCodeResponse> callBack, Action<ECLError> eclErrorCallBack)
    {
        // These dictionary keys become the JSON field names the login endpoint reads. Renaming a
        // key here changes the request contract, even if the parameter name stays the same.
        ECLRequestPostDataWithDict webrequestJSONParser = new ECLRequestPostDataWithDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileId},
            {"googleplayProfileName",googleplayProfileName},
            { "googleplayProfileEmail", googleplayProfileEmail },
            {"googleResponseData",googleResponseData},
            {"accessCode", accessCode},
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal);

        string reqJSON = "";
        // If the envelope cannot be serialized, invalid_Request_Data is reported and the data
        // callback gets (null, null). No request is made.
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null, null);
            yield break;
        }
        // Only webRequest is given a body and handlers and is sent. The rest of the method reads
        // its reply.
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.loginURL, UnityWebRequest.kHttpVerbPOST);
        UnityWebRequest ws = new UnityWebRequest(GameAPIs.loginURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        webRequest.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        // The timeout comes from GameAPIs.requestTime instead of the fixed 30 seconds the other
        // calls use, so changing that shared value affects login alone.
        webRequest.timeout = GameAPIs.requestTime;
        yield return webRequest.SendWebRequest();
        string jsonResultRequest = webRequest.downloadHandler.text;
        if (webRequest.isNetworkError == false)
        {
            try
            {
                Debug.LogError("try  login:-------- ");
                CashLeagueLogin loginResult = JsonConvert.DeserializeObject<CashLeagueLogin>(jsonResultRequest);
                // A rejected login logs the success flag, passes the server's message and code
                // with isError true, and sends (null, null) to the data callback.
                if (!loginResult.Result.success)
                {
                    Debug.LogError("result 1111++++++++++++ " + loginResult.Result.success);
                    ECLError error = new ECLError(isError: true, loginResult.Result.errorMsg, code: loginResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null, null);
                    yield break;
                }
                else
                {
                    loginResult.ToString();
                    // On success the data callback runs first and gets the full response. It also
                    // gets a SuccesCodeResponse built from the server's errorCode, errorMsg and an
                    // empty third value. The isError false notice follows, which is the reverse of
                    // the order in getLockingStatus.
                    callBack.Invoke(loginResult, new SuccesCodeResponse(loginResult.Result.errorCode, loginResult.Result.errorMsg, ""));
                    ECLError error = new ECLError(isError: false, loginResult.Result.errorMsg, code: loginResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply is reported to analytics under ECL_Login with the
                // server-error tag. Then (null, null) is sent, and an error with the literal code
                // 1002 and the server-error message and heading is raised. No loading screen is
                // hidden on this path.
                AnalyticsEventSystem.instance.FailureDetection("ECL_Login", WebRequestConstants.server_error_tag);
                callBack.Invoke(null, null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: 1002,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            // A network failure is reported to analytics under ECL_Login with the network-error
            // tag before the callbacks run. This lets login connectivity problems be counted
            // separately from bad replies.
            AnalyticsEventSystem.instance.FailureDetection("ECL_Login", WebRequestConstants.network_error_tag);
            callBack.Invoke(null, null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }

    }

    

    /// <summary>
    /// Checks a PIN for the given profile and user id, sending accessToken in the access_token
    /// header. On success only the data callback runs, and the error callback is not called at all.
    /// A caller that closes its loading state from the error callback would therefore stay open
    /// after a correct PIN.
    /// </summary>
    public IEnumerator checkPinCashLeague(string pin, string googleplayProfileEmail,
        string googleplayProfileID, string accessToken, string userId, Action<CashLeagueCheckPin> callBack, Action<ECLError> eclErrorCallBack)
    {
        // The PIN is placed in the JSON body together with the profile id and email, and the
        // userId goes into the envelope itself.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },
            {"pin",pin },
            { "googleplayProfileEmail", googleplayProfileEmail }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);
        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.checkPinURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        // Fixed 30-second timeout, shared by all the token-authenticated calls in this class.
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {

                CashLeagueCheckPin checkPinResult = JsonConvert.DeserializeObject<CashLeagueCheckPin>(jsonResultRequest);

                // A wrong PIN or other server rejection arrives here with success false. The
                // server's code and message are forwarded as they are, so any PIN-specific wording
                // comes from the backend.
                if (!checkPinResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, checkPinResult.Result.errorMsg, code: checkPinResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    checkPinResult.ToString();
                    callBack.Invoke(checkPinResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply is reported to analytics under ECL_CheckPin and the PvP
                // loading screen is hidden. After that the data callback gets null and the generic
                // server error is sent.
                AnalyticsEventSystem.instance.FailureDetection("ECL_CheckPin", WebRequestConstants.server_error_tag);
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);

                yield break;
            }
        }
        else
        {
            // A network failure is also reported to analytics under ECL_CheckPin, with the
            // network-error tag. Unlike the unreadable-reply path, the loading screen is not
            // hidden here.
            AnalyticsEventSystem.instance.FailureDetection("ECL_CheckPin", WebRequestConstants.network_error_tag);
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }


    /// <summary>
    /// Sets a new PIN together with a recovery email. The flow matches checkPinCashLeague: on
    /// success only the data callback runs, and every failure sends null plus an isError true
    /// error.
    /// </summary>
    public IEnumerator setPinCashLeague(string pin, string googleplayProfileEmail, string pinrecoveryEmail,
        string googleplayProfileID, string accessToken, string userId, Action<CashLeagueSetupPin> callBack, Action<ECLError> eclErrorCallBack)
    {
        // The request carries pin, profile id, profile email and pinrecoveryEmail. The recovery
        // address is passed in separately from the account email, so the two may differ.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "pin", pin },
            { "googleplayProfileID", googleplayProfileID },
            { "googleplayProfileEmail", googleplayProfileEmail },
            { "pinrecoveryEmail", pinrecoveryEmail }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.setPinURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueSetupPin setupPinResult = JsonConvert.DeserializeObject<CashLeagueSetupPin>(jsonResultRequest);
                // A server rejection forwards the server's code and message, and the caller gets
                // null.
                if (!setupPinResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, setupPinResult.Result.errorMsg, code: setupPinResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    setupPinResult.ToString();
                    callBack.Invoke(setupPinResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // Analytics for this call is tagged ECL_SetPin on both the unreadable-reply and
                // network-failure paths, matching the pattern used for ECL_CheckPin.
                AnalyticsEventSystem.instance.FailureDetection("ECL_SetPin", WebRequestConstants.server_error_tag);
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_SetPin", WebRequestConstants.network_error_tag);
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }


    /// <summary>
    /// Requests PIN recovery for the profile. The body has the profile id, email and recovery email
    /// but no PIN. Analytics is not reported on either failure path here.
    /// </summary>
    public IEnumerator forgotPinCashLeague(string googleplayProfileEmail, string pinrecoveryEmail,
        string googleplayProfileID, string accessToken, string userId, Action<CashLeagueForgotPin> callBack, Action<ECLError> eclErrorCallBack)
    {
        // The request body for PIN recovery: profile id, profile email and recovery email. The
        // userId goes into the envelope.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },
            { "googleplayProfileEmail", googleplayProfileEmail },
            { "pinrecoveryEmail", pinrecoveryEmail }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);


        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.forgotPinURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        
        if (request.isNetworkError == false)
        {
            try
            {

                CashLeagueForgotPin forgotPinResult = JsonConvert.DeserializeObject<CashLeagueForgotPin>(jsonResultRequest);
                // A server rejection returns the server's errorCode and errorMsg with isError
                // true. The data callback then gets null.
                if (!forgotPinResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, forgotPinResult.Result.errorMsg, code: forgotPinResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    // On success only the data callback runs, and no isError false notice is sent.
                    forgotPinResult.ToString();
                    callBack.Invoke(forgotPinResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, then sends null and the
                // generic server error. Network failure below skips the screen and uses the
                // no-internet message.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Fetches the wallet for the profile. The request holds only the profile id, with userId in
    /// the envelope and accessToken in the header. A successful reply goes to the data callback
    /// alone.
    /// </summary>
    public IEnumerator walletCashLeague(string googleplayProfileID, string accessToken, string userId, Action<CashLeagueWallet> callBack, Action<ECLError> eclErrorCallBack)
    {


        // A one-key request body. The wallet endpoint identifies the player by profile id and user
        // id alone.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.walletURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueWallet walletResult = JsonConvert.DeserializeObject<CashLeagueWallet>(jsonResultRequest);
                // When success is false, the whole response is dropped and only its code and
                // message reach the caller through the error callback.
                if (!walletResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, walletResult.Result.errorMsg, code: walletResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    walletResult.ToString();
                    callBack.Invoke(walletResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen before the null data callback
                // and the server error. The order is screen, data callback, then error callback.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Fetches the player's tournament history, limited by limit. On success the full
    /// CLContestHistoryData goes to the data callback and no error callback runs.
    /// </summary>
    public IEnumerator tourHistoryCashLeague(string googleplayProfileID, int limit, string accessToken, string userId, Action<CLContestHistoryData> callBack, Action<ECLError> eclErrorCallBack)
    {


        // limit is an int, so Newtonsoft writes it as a JSON number: limit 20 becomes 20. The
        // referral-history and leaderboard calls take limit as a string, which is written quoted,
        // as "20".
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },{"limit", limit }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.tournamentHistoryURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CLContestHistoryData tournamentHistoryResult = JsonConvert.DeserializeObject<CLContestHistoryData>(jsonResultRequest);
                // A server rejection sends the server's code and message with isError true and
                // null data.
                if (!tournamentHistoryResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, tournamentHistoryResult.Result.errorMsg, code: tournamentHistoryResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    tournamentHistoryResult.ToString();
                    callBack.Invoke(tournamentHistoryResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply or a missing Result object lands here. The PvP loading
                // screen is hidden, then null data and the generic server error follow.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    

    /// <summary>
    /// Fetches the transaction history with a numeric limit. Apart from the endpoint and the
    /// response type, it follows the same steps as tourHistoryCashLeague.
    /// </summary>
    public IEnumerator transHistoryCashLeague(string googleplayProfileID, int limit, string accessToken, string userId, Action<CashLeagueTransactionHistoryRoot> callBack, Action<ECLError> eclErrorCallBack)
    {


        // The same two-key body as the tournament-history call: profile id and an integer limit.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },{"limit", limit }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.transactionHistoryURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueTransactionHistoryRoot transactionHistoryResult = JsonConvert.DeserializeObject<CashLeagueTransactionHistoryRoot>(jsonResultRequest);
                // success false maps to isError true with the server's own message, and the data
                // callback gets null.
                if (!transactionHistoryResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, transactionHistoryResult.Result.errorMsg, code: transactionHistoryResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    transactionHistoryResult.ToString();
                    callBack.Invoke(transactionHistoryResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, then sends null data and the
                // server error. The network-failure path below sends the no-internet variant
                // instead.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Fetches hall-of-fame entries with a numeric limit, using the same request shape as the two
    /// history calls above.
    /// </summary>
    public IEnumerator hallOfFameCashLeague(string googleplayProfileID, int limit, string accessToken, string userId, Action<CashLeagueHallOfFame> callBack, Action<ECLError> eclErrorCallBack)
    {


        // Profile id and integer limit, serialized with limit as a JSON number.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },{"limit", limit }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.hallOfFameURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueHallOfFame hallofFameResult = JsonConvert.DeserializeObject<CashLeagueHallOfFame>(jsonResultRequest);
                // A rejection forwards the server's code and message, and the data callback gets
                // null.
                if (!hallofFameResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, hallofFameResult.Result.errorMsg, code: hallofFameResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    hallofFameResult.ToString();
                    callBack.Invoke(hallofFameResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // For an unreadable reply, the loading screen is hidden first, then the data
                // callback gets null, then the error callback gets the generic server error.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Submits a UPI id for verification. The one exception to the usual rule is errorCode 451,
    /// which is delivered as data together with an error notice. For example, success false with
    /// 451 skips the first branch, so the caller gets an isError true error and then the full
    /// result. success false with any other code gives the error and null. success true with 451
    /// also triggers the error notice.
    /// </summary>
    public IEnumerator verifyUPICashLeague(string googleplayProfileID, string bhimUpiID, string accessToken, string userId, Action<VerifyPaymentRoot> callBack, Action<ECLError> eclErrorCallBack)
    {


        // This endpoint reads the UPI id under the snake_case key bhim_upi_id. The status call
        // below uses bhimUpiId, so each key must match its own endpoint.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID }, { "bhim_upi_id", bhimUpiID }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.verifyUPI, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                VerifyPaymentRoot verifyPaymentResult = JsonConvert.DeserializeObject<VerifyPaymentRoot>(jsonResultRequest);
                // Both conditions must hold to reject: success must be false and the code must not
                // be 451. Either a true success or code 451 falls into the else branch.
                if (!verifyPaymentResult.Result.success && verifyPaymentResult.Result.errorCode != 451)
                {
                    ECLError error = new ECLError(isError: true, verifyPaymentResult.Result.errorMsg, code: verifyPaymentResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    // Only code 451 adds the error callback on the delivering path. A plain
                    // success calls the data callback alone, with no isError false notice.
                    if (verifyPaymentResult.Result.errorCode == 451)
                    {
                        ECLError error = new ECLError(isError: true, verifyPaymentResult.Result.errorMsg, code: verifyPaymentResult.Result.errorCode);
                        eclErrorCallBack.Invoke(error);
                    }


                    verifyPaymentResult.ToString();
                    callBack.Invoke(verifyPaymentResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // Analytics tag ECL_VerifyUpiName covers both the unreadable-reply and
                // network-failure paths of this call.
                AnalyticsEventSystem.instance.FailureDetection("ECL_VerifyUpiName", WebRequestConstants.server_error_tag);
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_VerifyUpiName", WebRequestConstants.network_error_tag);
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Checks the status of a UPI verification, using the lookUpCode passed in. Unlike
    /// verifyUPICashLeague, there is no special error code here: any success false gives null data.
    /// </summary>
    public IEnumerator verifyUPIStatusCashLeague(string googleplayProfileID, string bhimUpiID, string lookUpCode, string accessToken, string userId, Action<VerifyUpiStatus> callBack, Action<ECLError> eclErrorCallBack)
    {


        // The keys here are camelCase (bhimUpiId, lookUpCode), unlike the snake_case bhim_upi_id
        // in the verification request.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID }, {"bhimUpiId",bhimUpiID},{"lookUpCode",lookUpCode }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.verifyStatusUPI, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                VerifyUpiStatus verifyUpiStatusResult = JsonConvert.DeserializeObject<VerifyUpiStatus>(jsonResultRequest);
                // A rejection sends the server's code and message and null data. On success only
                // the data callback runs.
                if (!verifyUpiStatusResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, verifyUpiStatusResult.Result.errorMsg, code: verifyUpiStatusResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    verifyUpiStatusResult.ToString();
                    callBack.Invoke(verifyUpiStatusResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // Failures are reported to analytics under ECL_VerifyUpiNameStatus. An unreadable
                // reply also hides the PvP loading screen.
                AnalyticsEventSystem.instance.FailureDetection("ECL_VerifyUpiNameStatus", WebRequestConstants.server_error_tag);
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_VerifyUpiNameStatus", WebRequestConstants.network_error_tag);
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Holds the payment request while it is in flight and acts as a one-at-a-time guard for
    /// initiatePaymentCashLeague. It is set only just before the request is sent and cleared as
    /// soon as the request completes. A serialization failure therefore never sets it.
    /// </summary>
    UnityWebRequest inititePaymentRequest;
    /// <summary>
    /// Starts a payout to either a UPI id or a bank account, with the amounts passed in as strings.
    /// Successful replies and replies with errorCode 463 go to the data callback. Any other success
    /// false gives an error and null.
    /// </summary>
    public IEnumerator initiatePaymentCashLeague(string googleplayProfileID, string bhimupiID, string accountNumber, string accountIFSC,
        string totalAmount, string transactionFee, string netWithdrawalAmount, string customerName, string accessToken, string userId, Action<InitiatePaymentRoot> callBack, Action<ECLError> eclErrorCallBack)
    {
        // While a previous payment request is pending, the new call logs and ends with neither
        // callback invoked. A caller waiting on a callback to clear its UI will therefore get
        // nothing for the rejected call.
        if (inititePaymentRequest != null)
        {
            Debug.LogError("There is another inititate payment request is in Progress , Wait!!");
            yield break;
        }
        // The amounts are strings, so they are written as JSON strings exactly as given, for
        // example "100.00", with no numeric formatting or rounding applied here. customerName is
        // sent under beneficiary_name.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },{"bhim_upi_id", bhimupiID },{"account_number", accountNumber},{"account_ifsc",accountIFSC}, {"totalAmount",totalAmount},
            { "transactionFee", transactionFee }, {"netWithdrawalAmount",netWithdrawalAmount }, {"beneficiary_name",customerName}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        // The guard is set here, after serialization has succeeded and before the yield. A second
        // call arriving during the wait therefore sees it as non-null.
        inititePaymentRequest = new UnityWebRequest(GameAPIs.initiatePayment, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        inititePaymentRequest.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        inititePaymentRequest.downloadHandler = new DownloadHandlerBuffer();
        inititePaymentRequest.SetRequestHeader("Content-Type", "application/json");
        inititePaymentRequest.SetRequestHeader("access_token", accessToken);
        inititePaymentRequest.timeout = 30;
        yield return inititePaymentRequest.SendWebRequest();
        string jsonResultRequest = inititePaymentRequest.downloadHandler.text;
        if (inititePaymentRequest.isNetworkError == false)
        {
            // Cleared right after a reply arrives and before parsing. Both the success path and an
            // exception in the try below leave the guard free for the next payment.
            inititePaymentRequest = null;
            try
            {
                InitiatePaymentRoot initiatePaymentResult = JsonConvert.DeserializeObject<InitiatePaymentRoot>(jsonResultRequest);
                // Code 463 is let through: a reply with success false and code 463 goes to the
                // data callback, just like a success. Unlike code 451 in the UPI check, no error
                // callback is sent for it. The caller must inspect Result itself to tell 463 apart
                // from a real success.
                if (!initiatePaymentResult.Result.success && initiatePaymentResult.Result.errorCode != 463)
                {
                    ECLError error = new ECLError(isError: true, initiatePaymentResult.Result.errorMsg, code: initiatePaymentResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    initiatePaymentResult.ToString();
                    callBack.Invoke(initiatePaymentResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply is reported to analytics under ECL_InitiatePayment, and the
                // PvP loading screen is hidden. Then the caller gets null data and the generic
                // server error.
                AnalyticsEventSystem.instance.FailureDetection("ECL_InitiatePayment", WebRequestConstants.server_error_tag);
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_InitiatePayment", WebRequestConstants.network_error_tag);
            // On network failure the guard is cleared here as well, so after a failed request the
            // player can try again straight away.
            inititePaymentRequest = null;
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// The in-flight guard for initiatePaymentStatusCashLeague, with the same lifecycle as
    /// inititePaymentRequest. It is independent of that field, so a status check can run while a
    /// payment request is pending.
    /// </summary>
    UnityWebRequest inititePaymentStatusRequest;
    /// <summary>
    /// Queries the status of an earlier transaction by transactionId and transactionType. Replies
    /// with errorCode 464 are delivered as data without an error callback, just like code 463 in
    /// initiatePaymentCashLeague.
    /// </summary>
    public IEnumerator initiatePaymentStatusCashLeague(string googleplayProfileID, string bhimupiID, string customerName,
        string transactionType, string transactionId, string accountNumber, string accountIFSC, string accessToken, string userId, Action<InitiatePaymentStatus> callBack, Action<ECLError> eclErrorCallBack)
    {
        // A call made while a status request is pending logs and returns without invoking either
        // callback.
        if (inititePaymentStatusRequest != null)
        {
            Debug.LogError("There is another inititate payment status request is in Progress , Wait!!");
            yield break;
        }
        // This body uses camelCase keys throughout (bhimupiID, customerName, accountNumber,
        // accountIFSC). These differ from the snake_case keys the payment-initiation request uses
        // for the same values.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            { "googleplayProfileID", googleplayProfileID },{"transactionId", transactionId },{"transactionType", transactionType},{"bhimupiID",bhimupiID},
            { "customerName", customerName }, {"accountNumber",accountNumber }, {"accountIFSC",accountIFSC}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        inititePaymentStatusRequest = new UnityWebRequest(GameAPIs.initiatePaymentStatus, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        inititePaymentStatusRequest.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        inititePaymentStatusRequest.downloadHandler = new DownloadHandlerBuffer();
        inititePaymentStatusRequest.SetRequestHeader("Content-Type", "application/json");
        inititePaymentStatusRequest.SetRequestHeader("access_token", accessToken);
        inititePaymentStatusRequest.timeout = 30;
        yield return inititePaymentStatusRequest.SendWebRequest();
        string jsonResultRequest = inititePaymentStatusRequest.downloadHandler.text;
        if (inititePaymentStatusRequest.isNetworkError == false)
        {
            // The guard is released before parsing, so an exception while reading the reply cannot
            // leave later status checks blocked.
            inititePaymentStatusRequest = null;
            try
            {
                InitiatePaymentStatus initiatePaymentStatusResult = JsonConvert.DeserializeObject<InitiatePaymentStatus>(jsonResultRequest);
                // Rejection needs both success false and a code other than 464. A reply with
                // success false and code 464 reaches the data callback with no error notice.
                if (!initiatePaymentStatusResult.Result.success && initiatePaymentStatusResult.Result.errorCode != 464)
                {
                    ECLError error = new ECLError(isError: true, initiatePaymentStatusResult.Result.errorMsg, code: initiatePaymentStatusResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    initiatePaymentStatusResult.ToString();
                    callBack.Invoke(initiatePaymentStatusResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // Failures of this call are reported to analytics under ECL_PaymentStatus. The
                // network branch also clears the guard before it notifies the caller.
                AnalyticsEventSystem.instance.FailureDetection("ECL_PaymentStatus", WebRequestConstants.server_error_tag);
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_PaymentStatus", WebRequestConstants.network_error_tag);
            inititePaymentStatusRequest = null;
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Unlike the response fields above, this one has no initializer. The campaign method delivers
    /// its result through the callback and does not assign this field.
    /// </summary>
    public CashLeagueCampaignResult cashLeagueCampaign;
    /// <summary>
    /// Fetches campaign data with no player identity: the dictionary is empty, the user id is
    /// empty, and the access_token header is empty. On success the isError false notice is sent
    /// before the data, the same order as getLockingStatus.
    /// </summary>
    public IEnumerator campaignCashLeague(Action<CashLeagueCampaignResult> callBack, Action<ECLError> eclErrorCallBack)
    {

        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>() { }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal,GameAPIs.packageNameVal,"");
        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.campaignURL, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", "");
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueCampaignResult campaignResult = JsonConvert.DeserializeObject<CashLeagueCampaignResult>(jsonResultRequest);
                // A rejection sends the server's code and message with isError true, and the data
                // callback gets null.
                if (!campaignResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, campaignResult.Result.errorMsg, code: campaignResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    campaignResult.ToString();
                    // On success the server's code and message go to the error callback with
                    // isError false. The campaign result follows, so listeners see the notice
                    // before the data.
                    ECLError error = new ECLError(isError: false, campaignResult.Result.errorMsg, code: campaignResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(campaignResult);
                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply is reported under ECL_Campaign. This path hides
                // ECLLoadingScreen rather than PvpLoadingScreen, and it uses ?. so that a missing
                // screen instance is skipped.
                AnalyticsEventSystem.instance.FailureDetection("ECL_Campaign", WebRequestConstants.server_error_tag);
                ECLLoadingScreen.instance?.Hide();
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_Campaign", WebRequestConstants.network_error_tag);
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }
    /// <summary>
    /// Public score-post response field, initialized when the component is constructed. The method
    /// below returns its result through the callback.
    /// </summary>
    public CashLeagueScorePost cashLeagueScorePost = new CashLeagueScorePost();
    /// <summary>
    /// Posts the innings data of a contest together with the campaign, contest and leaderboard
    /// identifiers. On success only the data callback runs. Every failure path reports analytics
    /// under ECL_ScorePost and does not touch any loading screen.
    /// </summary>
    public IEnumerator CashLeagueScorePost(string campaignName, string contestName, int campaignID, int contestID,
        List<CashLeagueInningData> inningData, string googleplayProfileID,
        string contestLeaderboardID, string limit, string userId, string accessToken, Action<CashLeagueScorePost> callBack, Action<ECLError> eclErrorCallBack)
    {
        // inningData is a List, so Newtonsoft writes it as a JSON array of the serialized
        // CashLeagueInningData objects. contestID and campaignID are written as numbers, while
        // limit and leaderboardID are strings.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileID},
            {"inningData",inningData},
            {"leaderboardID",contestLeaderboardID},
            {"contestID",contestID},
            {"campaignID",campaignID},
            {"limit",limit},
            {"campaignName",campaignName },
            {"contestName",contestName }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.scorePost, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueScorePost scorePostResult = JsonConvert.DeserializeObject<CashLeagueScorePost>(jsonResultRequest);
                // When the server rejects the score, its code and message go to the error callback
                // and the data callback gets null, so the caller must resend the score itself if
                // needed.
                if (!scorePostResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, scorePostResult.Result.errorMsg, code: scorePostResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    scorePostResult.ToString();
                    callBack.Invoke(scorePostResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply is reported under ECL_ScorePost with the server-error tag,
                // and then the null data and the generic server error follow.
                AnalyticsEventSystem.instance.FailureDetection("ECL_ScorePost", WebRequestConstants.server_error_tag);
                callBack.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            AnalyticsEventSystem.instance.FailureDetection("ECL_ScorePost", WebRequestConstants.network_error_tag);
            callBack.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Public leaderboard response fields, initialized when the component is constructed.
    /// </summary>
    public CashLeagueLeaderboard cashLeagueLeaderboard = new CashLeagueLeaderboard();
    public WeeklyMonthlyLeaderBoard weeklyMonthlyLeaderBoard = new WeeklyMonthlyLeaderBoard();
    /// <summary>
    /// Holds the most recent parsed leaderboard reply. It is written before success is checked, so
    /// it keeps rejected replies too. A reply that deserializes to null sets it to null. If
    /// deserialization throws, the earlier value stays.
    /// </summary>
    public CashLeagueLeaderboard data;
    /// <summary>
    /// Fetches a contest leaderboard for the given leaderboard id and contest. Unlike the other
    /// methods, it stores the parsed reply in the data field as well as passing it to the callback.
    /// </summary>
    public IEnumerator CashLeagueLeaderboard(string contestName, int contestID, string limit,
        string googleplayProfileID, string contestLeaderboardID, string userId, string accessToken, Action<CashLeagueLeaderboard> callBack, Action<ECLError> eclErrorCallBack)
    {
        // limit is a string here, so it is written as a quoted JSON value. contestID, an int, is
        // written as a number.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileID},
            {"leaderboardID",contestLeaderboardID},
            {"contestID",contestID},
            {"contestName",contestName},
            {"limit",limit},
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.leaderboard, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                // This assignment changes instance state shared with any other reader of data. Two
                // overlapping leaderboard requests leave data holding whichever reply was parsed
                // last.
                data = JsonConvert.DeserializeObject<CashLeagueLeaderboard>(jsonResultRequest);

                if (!data.Result.success)
                {
                    ECLError error = new ECLError(isError: true, data.Result.errorMsg, code: data.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    // On success this wraps the server message with isError false. It is sent after
                    // the data callback, so the caller receives the leaderboard first and this
                    // notice second.
                    ECLError error = new ECLError(isError: false, data.Result.errorMsg, code: data.Result.errorCode);
                    data.ToString();
                    callBack.Invoke(data);
                    eclErrorCallBack.Invoke(error);
                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, then sends null data and the
                // generic server error.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);

                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            // On network failure the data field is not changed. It keeps whatever the last parsed
            // reply was.
            callBack.Invoke(null);

            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Public referral-info response field, initialized when the component is constructed.
    /// </summary>
    public CashLeagueReferralInfoRoot cashLeagueReferralInfoRootResponse = new CashLeagueReferralInfoRoot();
    /// <summary>
    /// Fetches referral information for the profile. On success only the data callback runs, and no
    /// failure path reports analytics.
    /// </summary>
    public IEnumerator CashLeagueReferralInfo(string googleplayProfileID,
        string userId, string accessToken, Action<CashLeagueReferralInfoRoot> callBack, Action<ECLError> eclErrorCallBack)
    {
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileID}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.getRefferalInfo, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueReferralInfoRoot referralInfoResult = JsonConvert.DeserializeObject<CashLeagueReferralInfoRoot>(jsonResultRequest);
                // A rejection forwards the server's code and message, and the caller gets null
                // data.
                if (!referralInfoResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, referralInfoResult.Result.errorMsg, code: referralInfoResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    referralInfoResult.ToString();
                    callBack.Invoke(referralInfoResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, then sends null data and the
                // server error.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);

                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);

            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }
    
    public CashLeagueReferralHistoryRoot cashLeagueReferralHistoryRootResponse = new CashLeagueReferralHistoryRoot();
    /// <summary>
    /// Fetches referral history, with limit passed as a string and written quoted in the JSON body.
    /// Apart from that, it works like CashLeagueReferralInfo.
    /// </summary>
    public IEnumerator CashLeagueGetReferralHistory(string googleplayProfileID, string userId, string limit, string
        accessToken, Action<CashLeagueReferralHistoryRoot> callBack, Action<ECLError> eclErrorCallBack)
    {
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileID},{"limit",limit}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.getReferralHistory, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueReferralHistoryRoot referralHistoryResult = JsonConvert.DeserializeObject<CashLeagueReferralHistoryRoot>(jsonResultRequest);
                // A server rejection returns the server's code and message with isError true and
                // null data.
                if (!referralHistoryResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, referralHistoryResult.Result.errorMsg, code: referralHistoryResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    referralHistoryResult.ToString();
                    callBack.Invoke(referralHistoryResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the loading screen and then reports the generic server
                // error after the null data callback.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);

                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);

            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Public referral-reward response field, initialized when the component is constructed.
    /// </summary>
    public CashLeagueUpdateReferralRewardRoot cashLeagueUpdateReferralRewardRootResponse = new CashLeagueUpdateReferralRewardRoot();
    /// <summary>
    /// Reports a referral reward for this profile. The sender's profile id goes under senderId,
    /// along with the referral code used. On success only the data callback runs.
    /// </summary>
    public IEnumerator CashLeagueUpdateReferralReward(string googleplayProfileID, string sendergoogleplayProfileID,
        string referralCode, string userId, string accessToken, Action<CashLeagueUpdateReferralRewardRoot> callBack, Action<ECLError> eclErrorCallBack)
    {
        
        // The parameter sendergoogleplayProfileID is sent under the key senderId. The key, not the
        // parameter name, is what the endpoint reads.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileID},
            {"senderId",sendergoogleplayProfileID}, {"referralCode",referralCode}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.updateReferralReward, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                CashLeagueUpdateReferralRewardRoot updateReferralRewardResult = JsonConvert.DeserializeObject<CashLeagueUpdateReferralRewardRoot>(jsonResultRequest);
                // A rejected reward update forwards the server's code and message, and the data
                // callback gets null.
                if (!updateReferralRewardResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, updateReferralRewardResult.Result.errorMsg, code: updateReferralRewardResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    updateReferralRewardResult.ToString();
                    callBack.Invoke(updateReferralRewardResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, then sends null data and the
                // generic server error.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);

                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);

            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Public contest-reward response field, initialized when the component is constructed.
    /// </summary>
    public UserContestRewardRoot userContestRewardRespone = new UserContestRewardRoot();
    /// <summary>
    /// Asks for contest rewards to show in a pop-up, sending the id of the last contest the player
    /// viewed. That int is written to JSON as a number.
    /// </summary>
    public IEnumerator UserContestRewardPopUp(string googleplayProfileID, string userId, int lastContestViewedId
        , string accessToken, Action<UserContestRewardRoot> callBack, Action<ECLError> eclErrorCallBack)
    {

        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID",googleplayProfileID},
            {"lastContestViewedId",lastContestViewedId}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.contestRewardNotification, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                UserContestRewardRoot userContesRewardResult = JsonConvert.DeserializeObject<UserContestRewardRoot>(jsonResultRequest);
                // success false gives an isError true error with the server's message, plus null
                // data.
                if (!userContesRewardResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, userContesRewardResult.Result.errorMsg, code: userContesRewardResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    userContesRewardResult.ToString();
                    callBack.Invoke(userContesRewardResult);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, then sends null data and the
                // generic server error.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);

                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);

            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Public update-reward response field, initialized when the component is constructed.
    /// </summary>
    public UpdateUserContestRewardRoot updateUserContestReward = new UpdateUserContestRewardRoot();
    
    /// <summary>
    /// Sends the leaderboard ids whose rewards the player has seen, together with the last viewed
    /// contest id. On success only the data callback runs.
    /// </summary>
    public IEnumerator UpdateUserContestReward(string googleplayProfileID, string userId, List<string> leaderBoardId, int lastContestViewedId
        , string accessToken, Action<UpdateUserContestRewardRoot> callBack, Action<ECLError> eclErrorCallBack)
    {

        // leaderBoardId is a List of strings, written as a JSON array. For example, ids a and b
        // become ["a","b"], and an empty list becomes [].
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>()
        {
            {"googleplayProfileID", googleplayProfileID },
            { "leaderBoardId", leaderBoardId },
            {"lastContestViewedId", lastContestViewedId}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal,userId);

        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            callBack.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.updateRewardNotification, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", accessToken);
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {
                UpdateUserContestRewardRoot updateUserReward = JsonConvert.DeserializeObject<UpdateUserContestRewardRoot>(jsonResultRequest);
                // A rejection forwards the server's code and message, and the data callback gets
                // null.
                if (!updateUserReward.Result.success)
                {
                    ECLError error = new ECLError(isError: true, updateUserReward.Result.errorMsg, code: updateUserReward.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    callBack.Invoke(null);
                    yield break;
                }
                else
                {
                    updateUserReward.ToString();
                    callBack.Invoke(updateUserReward);

                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen and then reports the generic
                // server error after the null data callback.
                PvpLoadingScreen.instance.Hide();
                callBack.Invoke(null);

                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            callBack.Invoke(null);

            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }

    /// <summary>
    /// Requests an access code for a profile, sending an empty user id and an empty access_token
    /// header. Only Result.payload reaches the first callback. As in getLockingStatus, success
    /// first sends an isError false notice and then the payload.
    /// </summary>
    public IEnumerator getAccessCode(string googleplayProfileID, Action<AccessCodePayload> AccessCodePayLoad, Action<ECLError> eclErrorCallBack)
    {
        // The profile id is the only player value sent. The user id argument to the envelope is
        // empty.
        ECLRequestPostDataWithoutDict webrequestJSONParser = new ECLRequestPostDataWithoutDict(new Dictionary<string, object>() {
            {"googleplayProfileID", googleplayProfileID }
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, "");
        string reqJSON = "";
        try
        {
            reqJSON = JsonConvert.SerializeObject(webrequestJSONParser);
        }
        catch (Exception)
        {
            ECLError error = new ECLError(isError: true, "Invalid requst data", code: WebRequestConstants.invalid_Request_Data);
            eclErrorCallBack.Invoke(error);
            AccessCodePayLoad.Invoke(null);
            yield break;
        }
        UnityWebRequest request = new UnityWebRequest(GameAPIs.accessCode, UnityWebRequest.kHttpVerbPOST);
        byte[] byteArrayResultRequest = Encoding.UTF8.GetBytes(reqJSON);
        request.uploadHandler = new UploadHandlerRaw(byteArrayResultRequest);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("access_token", "");
        request.timeout = 30;
        yield return request.SendWebRequest();
        string jsonResultRequest = request.downloadHandler.text;
        if (request.isNetworkError == false)
        {
            try
            {

                AccessCodeResult accessCodeResult = JsonConvert.DeserializeObject<AccessCodeResult>(jsonResultRequest);
                // A rejection sends the server's code and message with isError true, and the
                // payload callback then gets null.
                if (!accessCodeResult.Result.success)
                {
                    ECLError error = new ECLError(isError: true, accessCodeResult.Result.errorMsg, code: accessCodeResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    AccessCodePayLoad.Invoke(null);
                    yield break;
                }
                else
                {
                    // On success the server's message and code are sent with isError false before
                    // the payload callback runs.
                    ECLError error = new ECLError(isError: false, accessCodeResult.Result.errorMsg, code: accessCodeResult.Result.errorCode);
                    eclErrorCallBack.Invoke(error);
                    AccessCodePayLoad.Invoke(accessCodeResult.Result.payload);
                    yield break;
                }
            }
            catch (Exception e)
            {
                // An unreadable reply hides the PvP loading screen, sends a null payload, and then
                // sends the generic server error.
                PvpLoadingScreen.instance.Hide();
                AccessCodePayLoad.Invoke(null);
                ECLError error = new ECLError(isError: true, WebRequestConstants.server_error_msg, code: WebRequestConstants.network_or_server_error_code,
                    WebRequestConstants.server_error_heading);
                eclErrorCallBack.Invoke(error);
                yield break;
            }
        }
        else
        {
            // A network failure sends a null payload first and then the no-internet error. This is
            // the reverse of the order used on the serialization-failure path above.
            AccessCodePayLoad.Invoke(null);
            ECLError error = new ECLError(isError: true, WebRequestConstants.no_internet_message, code: WebRequestConstants.network_or_server_error_code,
                WebRequestConstants.no_internet_heading);
            eclErrorCallBack.Invoke(error);
            yield break;
        }
    }
}
