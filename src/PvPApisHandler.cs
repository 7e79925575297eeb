/*
 * Wraps a set of game-server calls, each a Unity coroutine that builds a request envelope, posts
 * it as JSON and hands the parsed result to callbacks. Every method follows one path. It wraps its
 * arguments with the GameAPIs partner and version values and serializes them with Json.NET. It
 * then POSTs them with a Content-Type header, plus an access_token header in every method except
 * registeration and login. It waits for the reply and unwraps the PvPResultData envelope; most
 * methods then pull one named payload entry into a typed model. On each path errCallback runs
 * first and the result callback second, so callers receive both on success as well as on failure.
 * The only state shared across calls is the static instance and, in getGameData, the pending match
 * result held by PvPManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Text;
using Newtonsoft.Json;
using System;


/// <summary>
/// A MonoBehaviour so that it can sit on a scene object and be looked up by name in getInstance.
/// The public request methods return IEnumerator and do nothing until Unity drives them, for
/// example through StartCoroutine on some MonoBehaviour; each call then runs independently over
/// several frames.
/// </summary>
internal class PvPApisHandler : MonoBehaviour
{
    /// <summary>
    /// Set by Awake or, lazily, by getInstance; being public and static, any code can also
    /// overwrite it.
    /// </summary>
    public static PvPApisHandler instance;
    private UnityWebRequest webRequest;
    MatchResultResponse matchResultResponse = new MatchResultResponse();
    public string userId = "27";
    public string acessToken = "YOUR_ACCESS_TOKEN";
    /// <summary>
    /// Assigns the static instance when Unity loads the component. If two objects carry this
    /// component, the one whose Awake runs last becomes the instance.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns the cached instance, or finds it on the scene object named GameApisHandler when it
    /// is still null. That happens when Awake has not run yet, or when the object was destroyed,
    /// since Unity's == treats destroyed objects as null. If no object of that name exists, Find
    /// returns null and the GetComponent call throws NullReferenceException.
    /// </summary>
    public static PvPApisHandler getInstance()
    {
        if (instance == null)
            instance = GameObject.Find("GameApisHandler").GetComponent<PvPApisHandler>();
        return instance;
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Registers a new user from the account fields in req and, on success, passes the server's
    /// userProfile entry to callback. No access_token header is sent and the envelope's user id
    /// argument is an empty string, because the user has no id yet.
    /// </summary>
    public IEnumerator registeration(RegisterationRequest req, Action<UserProfile> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // These dictionary keys are the JSON field names the server receives, so renaming one
        // changes the wire format; the values are taken from req exactly as they are, with no
        // checks for null or empty text.
        RequestPostDataWithDict regReq = new RequestPostDataWithDict(new Dictionary<string, object> {
            { "userType", req.userType},
            { "name", req.name},
            { "emailId", req.emailId},
            { "facebookId", req.facebookId},
            { "facebookResponseData", req.facebookResponseData},
            { "deviceId", req.deviceId},
            { "googleId", req.googleId},
            { "googleResponseData",req.googleResponseData}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, "");
        string jsonData = "";
        // Serialization can fail, for example on a reference loop inside one of the values; that
        // case is reported as invalid_Request_Data and the method stops before any request is
        // built or sent.
        try
        {
            jsonData = JsonConvert.SerializeObject(regReq);
        }
        catch (System.Exception ex)
        {
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            // The result callback still runs, with null, so a caller waiting on it is not left
            // hanging.
            callback(null);
            yield break;
        }
        // A fresh request object is created for every call, so two coroutines running at the same
        // time do not share one.
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpUserRegistration, "POST");
        // The JSON text is UTF-8 encoded and uploaded as raw bytes; the Content-Type header set
        // below is what tells the server the body is JSON.
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        // UnityWebRequest.timeout is measured in seconds, and zero means the request never times
        // out on its own.
        webRequest.timeout = GameAPIs.requestTime;
        // The coroutine suspends here until the request finishes or fails; every line below runs
        // on a later frame, after the caller's StartCoroutine call has already returned.
        yield return webRequest.Send();
        // Read before the error check; after a network error the buffer holds whatever arrived,
        // which is often nothing.
        string resData = webRequest.downloadHandler.text;
        // isNetworkError covers transport failures such as no connection or a timeout. An HTTP
        // error status that comes with a body still goes down the parse path, where the body's
        // success field decides the outcome.
        if (!webRequest.isNetworkError)
        {
            string strrUserProfile = "";
            try
            {
                // The reply is an envelope whose PvPResult carries success, errorMsg, errorCode
                // and payload. An empty body makes Json.NET return null, so the PvPResult access
                // throws and the catch below reports a deserialisation error.
                PvPResultData regRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // success is compared as a string: only the exact text "false" counts as failure,
                // so "False", "true" or a missing value all take the success branch.
                if (regRes.PvPResult.success == "false")
                {
                    // The server's own message and code are passed through unchanged, so callers
                    // can tell server-side refusals apart from the local codes in
                    // WebRequestConstants.
                    pvpError err2 = new pvpError(true, regRes.PvPResult.errorMsg, regRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The userProfile entry is turned back into JSON text and parsed a second time
                    // into UserProfile; a missing entry throws here and is reported by the catch
                    // below, not as a server failure.
                    strrUserProfile = regRes.PvPResult.payload["userProfile"].ToString();
                    UserProfile userProfile = JsonConvert.DeserializeObject<UserProfile>(strrUserProfile);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // On success errCallback still runs, with its first flag false and the
                        // server's errorMsg and errorCode, and only then does callback receive the
                        // profile; callers must check that flag rather than treat every
                        // errCallback call as an error.
                        pvpError err = new pvpError(false, regRes.PvPResult.errorMsg, regRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(userProfile);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Any exception from the envelope parse, the payload lookup or the second parse
                // ends here; the original exception and the raw body are not passed on, only this
                // fixed message and code.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures carry Unity's error text and the HTTP status, which is 0 when no
            // response arrived at all, for example with the device offline.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Logs in with the same request body as registeration and the same reply handling, but posts
    /// to the pvpLogin endpoint; on success callback receives the userProfile entry parsed into
    /// UserProfile.
    /// </summary>
    public IEnumerator login(RegisterationRequest req, Action<UserProfile> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // Same keys as registeration, so the server sees an identical data shape for both calls
        // and only the endpoint tells them apart.
        RequestPostDataWithDict loginReq = new RequestPostDataWithDict(new Dictionary<string, object> {

            { "userType", req.userType},
            { "name", req.name},
            { "emailId", req.emailId},
            { "facebookId", req.facebookId},
            { "facebookResponseData", req.facebookResponseData},
            { "deviceId", req.deviceId},
            { "googleId", req.googleId},
            { "googleResponseData",req.googleResponseData}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, "");
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(loginReq);
        }
        catch (System.Exception ex)
        {
            // As in registeration, a serialization failure reports invalid_Request_Data and sends
            // nothing.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpLogin, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the login reply or a transport failure arrives.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrUserProfile = "";
            try
            {
                // The envelope parse and the payload lookup share one try, so an error in either
                // one reaches the catch below.
                PvPResultData loginRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                if (loginRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, loginRes.PvPResult.errorMsg, loginRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // Only the userProfile entry is read from the payload; any other entries the
                    // server sends are ignored.
                    strrUserProfile = loginRes.PvPResult.payload["userProfile"].ToString();
                    UserProfile userProfile = JsonConvert.DeserializeObject<UserProfile>(strrUserProfile);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // Success is signalled by errCallback with a false flag followed by
                        // callback with the parsed profile.
                        pvpError err = new pvpError(false, loginRes.PvPResult.errorMsg, loginRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(userProfile);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch (System.Exception exc)
            {
                // Reports every parse problem with the same invalid_Response_JSON_Data code,
                // whatever the exception was.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Network failures pass Unity's error text and the response code straight to
            // errCallback.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }

    /// <summary>
    /// Fetches the user's game data and, in the same request, uploads any match result that
    /// PvPManager is still holding. The only data key sent is matchResultRequest, and the reply's
    /// gameData entry becomes the GameData passed to callback.
    /// </summary>
    public IEnumerator getGameData(string userId, string accessToken, Action<GameData> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        Dictionary<string, object> matchResultRequestDict = new Dictionary<string, object>();
        // The pending result is included only when PvPManager exists and reports an update
        // pending; nothing in this method clears that flag, whatever the reply.
        if (PvPManager.instance != null && PvPManager.instance.GetMatchUpdatePending)
            matchResultRequestDict.Add("matchResultRequest", PvPManager.instance.GetPendingResultRequest());
        else
        {
            // With nothing pending an empty dictionary goes under the same key, so the server
            // always receives matchResultRequest, serialized as {}.
            Dictionary<string, object> matchResultRequest = new Dictionary<string, object>();
            matchResultRequestDict.Add("matchResultRequest", matchResultRequest);
        }
        // The userId parameter, not the public userId field, is what goes into the envelope.
        RequestPostDataWithDict GameDataReq = new RequestPostDataWithDict(
            matchResultRequestDict
        , GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GameDataReq);
        }
        catch (System.Exception ex)
        {
            // Serialization can fail here on whatever GetPendingResultRequest returned; the
            // request is then not sent.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpGamedata, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        // The access token travels in a custom access_token header rather than in the body; every
        // method below sends it the same way.
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrGameData = "";
            try
            {
                PvPResultData gameDataRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A reply with success "false" ends here; the pending match result is then left
                // exactly as PvPManager holds it.
                if (gameDataRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, gameDataRes.PvPResult.errorMsg, gameDataRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The gameData entry is rendered back to JSON text and parsed into GameData; a
                    // missing entry is reported as a deserialisation error.
                    strrGameData = gameDataRes.PvPResult.payload["gameData"].ToString();
                    GameData gameData = JsonConvert.DeserializeObject<GameData>(strrGameData);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag, then callback with the parsed GameData.
                        pvpError err = new pvpError(false, gameDataRes.PvPResult.errorMsg, gameDataRes.PvPResult.errorCode);
                        errCallback(err);
                        callback(gameData);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch (System.Exception exc)
            {
                // Parse failures end here with invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Asks the server to find a match and returns the reply's matchMakingInfo entry. The data part
    /// of the envelope is an empty string, so only the shared fields and userId identify the
    /// request.
    /// </summary>
    public IEnumerator sendMatchMakingRequest(string userId, string accessToken, Action<MatchMakingInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // RequestPostDataWithoutDict takes its data as a plain value rather than a dictionary;
        // here that value is an empty string.
        RequestPostDataWithoutDict MatchMakingReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(MatchMakingReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data, then callback(null), and no request
            // goes out.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpMatchMaking, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the match-making reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrmatchMakingInfo = "";
            try
            {
                PvPResultData matchMakingRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // Only the exact string "false" marks a refused match-making request.
                if (matchMakingRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, matchMakingRes.PvPResult.errorMsg, matchMakingRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The matchMakingInfo entry is re-serialized and parsed into MatchMakingInfo.
                    strrmatchMakingInfo = matchMakingRes.PvPResult.payload["matchMakingInfo"].ToString();
                    MatchMakingInfo matchMakingInfo = JsonConvert.DeserializeObject<MatchMakingInfo>(strrmatchMakingInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // On success errCallback runs with a false flag before callback gets the
                        // match info.
                        pvpError err = new pvpError(false, matchMakingRes.PvPResult.errorMsg, matchMakingRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(matchMakingInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // A bare catch: any parse exception is reported the same way.
                pvpError err3 = new pvpError(true, "Response data deserialisation error ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors pass Unity's text and status code through.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }

    /// <summary>
    /// Returns the user's cards as a list parsed from the cards entry, which must be a JSON array.
    /// </summary>
    public IEnumerator getCardCollection(string userId, string accessToken, Action<List<Card>> callback, Action<pvpError> errCallback)
    {
        CancelRequest();

        // No data fields beyond userId and the shared envelope values are sent.
        RequestPostDataWithoutDict CardCollectionReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(CardCollectionReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure sends nothing and reports invalid_Request_Data.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpgetCardCollection, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the card collection reply arrives or the request fails.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrCardCollectionData = "";
            try
            {
                PvPResultData CardCollectionRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A server refusal passes null to callback, not an empty list, so callers must
                // handle null.
                if (CardCollectionRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, CardCollectionRes.PvPResult.errorMsg, CardCollectionRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The cards entry is re-serialized before the typed parse.
                    strrCardCollectionData = CardCollectionRes.PvPResult.payload["cards"].ToString();
                    // If the cards entry is a JSON object rather than an array, Json.NET throws
                    // and the catch reports a deserialisation error; an empty array gives a list
                    // with zero items.
                    List<Card> cardCollectionData = JsonConvert.DeserializeObject<List<Card>>(strrCardCollectionData);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // Success: errCallback with a false flag, then callback with the list.
                        pvpError err = new pvpError(false, CardCollectionRes.PvPResult.errorMsg, CardCollectionRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(cardCollectionData);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Network failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches league information from the pvpGetAllLeagues endpoint and returns the reply's
    /// leagueInfo entry as a LeagueInfo.
    /// </summary>
    public IEnumerator getLeagueInfo(string userId, string accessToken, Action<LeagueInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // The data part is an empty string; only the shared fields and userId go in the body.
        RequestPostDataWithoutDict GetAllLeaguesReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetAllLeaguesReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure sends nothing and calls callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpGetAllLeagues, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the league reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrLeagueInfo = "";
            try
            {
                PvPResultData GetAllLeaguesRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A server refusal reports its own errorMsg and errorCode.
                if (GetAllLeaguesRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, GetAllLeaguesRes.PvPResult.errorMsg, GetAllLeaguesRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // leagueInfo is re-serialized and parsed into LeagueInfo.
                    strrLeagueInfo = GetAllLeaguesRes.PvPResult.payload["leagueInfo"].ToString();
                    LeagueInfo getAllLeagues = JsonConvert.DeserializeObject<LeagueInfo>(strrLeagueInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag precedes callback on success.
                        pvpError err = new pvpError(false, GetAllLeaguesRes.PvPResult.errorMsg, GetAllLeaguesRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(getAllLeagues);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors carry Unity's text and status code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches the cricket bag configuration from pvpCricketBags; the body carries only userId and
    /// the shared fields, and the cricketBagsInfo entry is returned.
    /// </summary>
    public IEnumerator getCricketbagsConfig(string userId, string accessToken, Action<CricketBagsInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithoutDict GetCoinpacksReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetCoinpacksReq);
        }
        catch (System.Exception ex)
        {
            // A serialization failure stops the call before any request is made.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpCricketBags, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the configuration reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrCricketBagsInfo = "";
            try
            {
                PvPResultData getCricketBagsRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // Only "false" counts as a refusal here, as in the other calls.
                if (getCricketBagsRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getCricketBagsRes.PvPResult.errorMsg, getCricketBagsRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The cricketBagsInfo entry is parsed a second time into CricketBagsInfo.
                    strrCricketBagsInfo = getCricketBagsRes.PvPResult.payload["cricketBagsInfo"].ToString();
                    CricketBagsInfo getCricketBagsInfo = JsonConvert.DeserializeObject<CricketBagsInfo>(strrCricketBagsInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag runs before callback with the
                        // configuration.
                        pvpError err = new pvpError(false, getCricketBagsRes.PvPResult.errorMsg, getCricketBagsRes.PvPResult.errorCode);
                        errCallback(err);
                        callback(getCricketBagsInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches the available coin packs from pvpCoinpack and returns the coinPacksInfo entry.
    /// </summary>
    public IEnumerator getCoinpacksInfo(string userId, string accessToken, Action<CoinPacksInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithoutDict GetCoinpacksReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetCoinpacksReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data and callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpCoinpack, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the coin pack reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrCoinPacksInfo = "";
            try
            {
                PvPResultData getCoinpacksRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused request passes the server's error fields through.
                if (getCoinpacksRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getCoinpacksRes.PvPResult.errorMsg, getCoinpacksRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The coinPacksInfo entry is re-serialized and parsed into CoinPacksInfo.
                    strrCoinPacksInfo = getCoinpacksRes.PvPResult.payload["coinPacksInfo"].ToString();
                    CoinPacksInfo getCoinPacksInfo = JsonConvert.DeserializeObject<CoinPacksInfo>(strrCoinPacksInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // On success errCallback with a false flag precedes callback.
                        pvpError err = new pvpError(false, getCoinpacksRes.PvPResult.errorMsg, getCoinpacksRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(getCoinPacksInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors carry Unity's text and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Posts a purchase of the coin pack named by productId and returns the wallet entry from the
    /// reply. productId is not checked here, so an empty or unknown id is sent as given and the
    /// server's success field decides the outcome.
    /// </summary>
    public IEnumerator buyCoinPack(string productId, string userId, string accessToken, Action<Wallet> callback, Action<pvpError> errCallback)
    {
        CancelRequest();

        // The body's data is {"productId": productId} alongside userId and the shared fields.
        RequestPostDataWithDict BuyCoinReq = new RequestPostDataWithDict(new Dictionary<string, object> { { "productId", productId } }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(BuyCoinReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: nothing is sent, so no purchase request reaches the server.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpBuyCoin, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the purchase reply arrives or the request fails; a timeout lands in the
        // network error branch below even if the server acted on the purchase.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrWalletInfo = "";
            try
            {
                PvPResultData buyCoinRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused purchase passes the server's errorMsg and errorCode to errCallback and
                // null to callback.
                if (buyCoinRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, buyCoinRes.PvPResult.errorMsg, buyCoinRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // Only the wallet entry is read; other payload entries are ignored.
                    strrWalletInfo = buyCoinRes.PvPResult.payload["wallet"].ToString();
                    Wallet walletInfo = JsonConvert.DeserializeObject<Wallet>(strrWalletInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag, then callback with the updated Wallet.
                        pvpError err = new pvpError(false, buyCoinRes.PvPResult.errorMsg, buyCoinRes.PvPResult.errorCode);
                        errCallback(err);
                        callback(walletInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // A reply that cannot be parsed is reported as invalid_Response_JSON_Data even
                // though the server may have processed the purchase.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors report Unity's text and status code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Claims the reward for bag bagId by posting to pvpBuyCricketBag; isReferralBonus and
    /// receiverId go to the server unchanged, and the reply's cricketBagsRewardInfo entry is
    /// returned.
    /// </summary>
    public IEnumerator getCricketBagReward(int bagId, bool isReferralBonus, int receiverId, string userId, string accessToken, Action<CricketBagsRewardInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // Json.NET writes the ints as JSON numbers and the bool as a JSON boolean, for example
        // bagId 3, false and 0 give {"cricketBagId": 3, "isReferralBonus": false, "receiverId":
        // 0}.
        RequestPostDataWithDict GetCricketBagsRewardsReq = new RequestPostDataWithDict(new Dictionary<string, object>
        {
            { "cricketBagId",  bagId},
            { "isReferralBonus",  isReferralBonus},
            { "receiverId",  receiverId}
        }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetCricketBagsRewardsReq);
        }
        catch (System.Exception ex)
        {
            // A serialization failure means no claim is sent.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpBuyCricketBag, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the reward reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrCricketBagsInfo = "";
            try
            {
                PvPResultData getCricketBagsRewardRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused claim reports the server's own error fields.
                if (getCricketBagsRewardRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getCricketBagsRewardRes.PvPResult.errorMsg, getCricketBagsRewardRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The cricketBagsRewardInfo entry is re-serialized and parsed into
                    // CricketBagsRewardInfo.
                    strrCricketBagsInfo = getCricketBagsRewardRes.PvPResult.payload["cricketBagsRewardInfo"].ToString();
                    CricketBagsRewardInfo getCricketBagsRewardInfo = JsonConvert.DeserializeObject<CricketBagsRewardInfo>(strrCricketBagsInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag runs before callback receives the reward
                        // info.
                        pvpError err = new pvpError(false, getCricketBagsRewardRes.PvPResult.errorMsg, getCricketBagsRewardRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(getCricketBagsRewardInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches the leaderboard, sending limit as a JSON number; it is not range-checked here, so
    /// zero or negative values reach the server as given. For limit 50 the data part is {"limit":
    /// 50}.
    /// </summary>
    public IEnumerator getLeaderboard(int limit, string userId, string accessToken, Action<LeaderboardInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithDict GetLeaderboardReq = new RequestPostDataWithDict(new Dictionary<string, object>{{ "limit", limit}},
            GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetLeaderboardReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data and callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpLeaderboard, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the leaderboard reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrLeaderboardInfo = "";
            // As in the other methods, parsing here is inside a try. A malformed body, a
            // missing PvPResult or a missing "leaderboardInfo" key is reported as
            // invalid_Response_JSON_Data.
            try
            {
            PvPResultData getLeaderboardRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
            // Only the exact string "false" takes this branch.
            if (getLeaderboardRes.PvPResult.success == "false")
            {
                pvpError err2 = new pvpError(true, getLeaderboardRes.PvPResult.errorMsg, getLeaderboardRes.PvPResult.errorCode);
                errCallback(err2);
                callback(null);
                yield break;
            }
            else
            {
                // The leaderboardInfo entry is re-serialized and parsed into LeaderboardInfo.
                strrLeaderboardInfo = getLeaderboardRes.PvPResult.payload["leaderboardInfo"].ToString();
                LeaderboardInfo leaderboardInfo = JsonConvert.DeserializeObject<LeaderboardInfo>(strrLeaderboardInfo);
                if (!string.IsNullOrEmpty(resData))
                {
                    // errCallback with a false flag, then callback with the leaderboard.
                    pvpError err = new pvpError(false, getLeaderboardRes.PvPResult.errorMsg, getLeaderboardRes.PvPResult.errorCode);
                    errCallback(err);
                    callback(leaderboardInfo);
                    yield break;
                }
                else
                {
                    pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                    errCallback(err1);
                    callback(null);
                    yield break;
                }
            }
            }
            catch
            {
                // Any exception raised inside the try arrives here.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors report Unity's text and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches the user's statistics from pvpStats; the payload key read is stats, and its value is
    /// parsed into UserStats.
    /// </summary>
    public IEnumerator getUserStats(string userId, string accessToken, Action<UserStats> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithoutDict GetUserStatsReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetUserStatsReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure sends nothing.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpStats, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the stats reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrUserStatsInfo = "";
            try
            {
                PvPResultData getUserStatsRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refusal reports the server's errorMsg and errorCode.
                if (getUserStatsRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getUserStatsRes.PvPResult.errorMsg, getUserStatsRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The stats entry is rendered back to JSON text for the typed parse.
                    strrUserStatsInfo = getUserStatsRes.PvPResult.payload["stats"].ToString();
                    UserStats getUserStatsInfo = JsonConvert.DeserializeObject<UserStats>(strrUserStatsInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag precedes callback with the stats.
                        pvpError err = new pvpError(false, getUserStatsRes.PvPResult.errorMsg, getUserStatsRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(getUserStatsInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures carry Unity's error and status code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches past matches and returns them as an array built from the historyMatches entry; an
    /// empty JSON array gives a zero-length array, not null.
    /// </summary>
    public IEnumerator getHistoryMatches(string userId, string accessToken, Action<HistoryMatch[]> callback, Action<pvpError> errCallback)
    {
        CancelRequest();

        RequestPostDataWithoutDict GetHistoryMatchesReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(GetHistoryMatchesReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data and callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpHistory, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the history reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrGetHistoryMatchesInfo = "";
            try
            {
                PvPResultData getHistoryMatchesRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refusal gives callback null, which callers must tell apart from an empty
                // history.
                if (getHistoryMatchesRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getHistoryMatchesRes.PvPResult.errorMsg, getHistoryMatchesRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    strrGetHistoryMatchesInfo = getHistoryMatchesRes.PvPResult.payload["historyMatches"].ToString();
                    // The entry must be a JSON array; an object there makes Json.NET throw, and
                    // the catch reports it.
                    HistoryMatch[] getHistoryMatchesInfo = JsonConvert.DeserializeObject<HistoryMatch[]>(strrGetHistoryMatchesInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // Success: errCallback with a false flag, then callback with the array.
                        pvpError err = new pvpError(false, getHistoryMatchesRes.PvPResult.errorMsg, getHistoryMatchesRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(getHistoryMatchesInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors carry Unity's text and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }

    /// <summary>
    /// Reports an energy change to the server with the isRewarded flag and returns the resulting
    /// energySystem entry parsed into EnergySystem.
    /// </summary>
    public IEnumerator updateEnergy(bool isRewarded, string userId, string accessToken, Action<EnergySystem> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // The data part is {"isRewarded": true} or {"isRewarded": false}; no amount is sent, so
        // the server decides how much energy changes.
        RequestPostDataWithDict updateEnergyReq = new RequestPostDataWithDict
        (new Dictionary<string, object> { { "isRewarded", isRewarded } }, GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(updateEnergyReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure sends nothing and calls callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);

            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpUpdateEnergy, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the energy reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrEnergyInfo = "";
            try
            {
                PvPResultData updateEnergyRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused update passes the server's error fields through.
                if (updateEnergyRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, updateEnergyRes.PvPResult.errorMsg, updateEnergyRes.PvPResult.errorCode);
                    errCallback(err2);

                    callback(null);
                    yield break;
                }
                else
                {
                    // The energySystem entry is re-serialized and parsed into EnergySystem.
                    strrEnergyInfo = updateEnergyRes.PvPResult.payload["energySystem"].ToString();
                    EnergySystem energyInfo = JsonConvert.DeserializeObject<EnergySystem>(strrEnergyInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag runs before callback with the new energy
                        // state.
                        pvpError err = new pvpError(false, updateEnergyRes.PvPResult.errorMsg, updateEnergyRes.PvPResult.errorCode);
                        errCallback(err);

                        callback(energyInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);

                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);

                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);

            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Uploads a finished match's batting figures and status, then returns the server's
    /// matchResultResponse entry. The fields are copied by hand into a nested dictionary, so the
    /// JSON keys are fixed here rather than taken from MatchResultRequest's own member names.
    /// </summary>
    public IEnumerator updateMatchResult(MatchResultRequest mrr, string userId, string accessToken, Action<MatchResultResponse> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        // prop wraps the result as {"matchResultRequest": {...}}, the same outer key getGameData
        // uses when it sends a pending result.
        Dictionary<string, object> prop = new Dictionary<string, object>();
        Dictionary<string, object> matchResultRequest = new Dictionary<string, object>();
        matchResultRequest.Add("runsScored", mrr.runsScored);
        matchResultRequest.Add("ballsFaced", mrr.ballsFaced);
        matchResultRequest.Add("noOf4s", mrr.noOf4s);
        matchResultRequest.Add("noOf6s", mrr.noOf6s);
        matchResultRequest.Add("noOf50s", mrr.noOf50s);
        matchResultRequest.Add("noOf100s", mrr.noOf100s);
        matchResultRequest.Add("status", mrr.status);
        // match_id is spelled with an underscore while the other keys are camelCase; the server
        // receives exactly these spellings.
        matchResultRequest.Add("match_id", mrr.match_id);
        prop.Add("matchResultRequest", matchResultRequest);

        RequestPostDataWithDict updateMatchResReq = new RequestPostDataWithDict(prop,
            GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(updateMatchResReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: the result is not sent and callback receives null.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpPostMatchResults, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the result reply or a transport failure; on a timeout the network error
        // branch runs even if the server stored the result.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrmatchResultRes = "";
            try
            {
                PvPResultData res = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused result reports the server's errorMsg and errorCode.
                if (res.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, res.PvPResult.errorMsg, res.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The matchResultResponse entry is re-serialized and parsed into a new
                    // MatchResultResponse.
                    strrmatchResultRes = res.PvPResult.payload["matchResultResponse"].ToString();
                    MatchResultResponse matchResultRes = JsonConvert.DeserializeObject<MatchResultResponse>(strrmatchResultRes);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag precedes callback with the server's
                        // response.
                        pvpError err = new pvpError(false, res.PvPResult.errorMsg, res.PvPResult.errorCode);
                        errCallback(err);
                        callback(matchResultRes);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors carry Unity's text and status code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Saves the team setup and returns the strategy entry the server sends back, parsed into a new
    /// Strategy rather than the object passed in.
    /// </summary>
    public IEnumerator updateTeam(Strategy strategy, string userId, string accessToken, Action<Strategy> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        Dictionary<string, object> prop = new Dictionary<string, object>();
        // Only bowlingOrder, team and captain are sent, nested under a strategy key; any other
        // members Strategy may have are left out of the request.
        Dictionary<string, object> strategyDic = new Dictionary<string, object>();
        strategyDic.Add("bowlingOrder", strategy.bowlingOrder);
        strategyDic.Add("team", strategy.team);
        strategyDic.Add("captain", strategy.captain);
        prop.Add("strategy", strategyDic);


        RequestPostDataWithDict updateteamReq = new RequestPostDataWithDict(
            prop
            , GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(updateteamReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data and callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpTeamUpdate, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the team reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        // The raw body is logged at error level on every call, before any status check, so it
        // appears in the console even on success or after a network error.
        Debug.LogError("resData TeamUpdate  : " + resData);
        if (!webRequest.isNetworkError)
        {
            string strrupdateTeamRes = "";
            try
            {
                PvPResultData updateTeamRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused update reports the server's own error fields.
                if (updateTeamRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, updateTeamRes.PvPResult.errorMsg, updateTeamRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The strategy entry is re-serialized and parsed into Strategy.
                    strrupdateTeamRes = updateTeamRes.PvPResult.payload["strategy"].ToString();
                    Strategy resStrategy = JsonConvert.DeserializeObject<Strategy>(strrupdateTeamRes);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag runs before callback with the saved
                        // strategy.
                        pvpError err = new pvpError(false, updateTeamRes.PvPResult.errorMsg, updateTeamRes.PvPResult.errorCode);
                        errCallback(err);
                        callback(resStrategy);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Requests an upgrade of the card identified by cardkeyname, sent under the key keyname, and
    /// returns the cardUpgradeInfo entry.
    /// </summary>
    public IEnumerator upgradeCard(string cardkeyname, string userId, string accessToken, Action<CardUpgradeInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithDict cardUpgradeReq = new RequestPostDataWithDict(new Dictionary<string, object> { { "keyname", cardkeyname } },
            GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);
        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(cardUpgradeReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure sends no upgrade request.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpCardUpgrade, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the upgrade reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrresUpgradeCard = "";
            try
            {
                PvPResultData cardUpgradeRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refused upgrade passes the server's errorMsg and errorCode to errCallback.
                if (cardUpgradeRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, cardUpgradeRes.PvPResult.errorMsg, cardUpgradeRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The cardUpgradeInfo entry is re-serialized and parsed into CardUpgradeInfo.
                    strrresUpgradeCard = cardUpgradeRes.PvPResult.payload["cardUpgradeInfo"].ToString();
                    CardUpgradeInfo resUpgradeCard = JsonConvert.DeserializeObject<CardUpgradeInfo>(strrresUpgradeCard);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag precedes callback with the upgrade info.
                        pvpError err = new pvpError(false, cardUpgradeRes.PvPResult.errorMsg, cardUpgradeRes.PvPResult.errorCode);
                        errCallback(err);
                        callback(resUpgradeCard);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Network errors carry Unity's text and status code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Fetches the user's referral data and returns it as a ReferralInfo.
    /// </summary>
    public IEnumerator getReferralInfo(string userId, string accessToken, Action<ReferralInfo> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithoutDict getReferralInfoReq = new RequestPostDataWithoutDict("", GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(getReferralInfoReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data and callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpGetReferralInfo, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the referral reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrreferralInfo = "";
            try
            {
                PvPResultData getReferralInfoResult = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refusal reports the server's error fields.
                if (getReferralInfoResult.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getReferralInfoResult.PvPResult.errorMsg, getReferralInfoResult.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The payload key ReferralSystem starts with a capital letter, unlike the
                    // camelCase keys of the other calls, and the lookup uses that exact spelling.
                    strrreferralInfo = getReferralInfoResult.PvPResult.payload["ReferralSystem"].ToString();
                    ReferralInfo referralInfo = JsonConvert.DeserializeObject<ReferralInfo>(strrreferralInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag runs before callback with the referral
                        // info.
                        pvpError err = new pvpError(false, getReferralInfoResult.PvPResult.errorMsg, getReferralInfoResult.PvPResult.errorCode);
                        errCallback(err);
                        callback(referralInfo);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    /// <summary>
    /// Tells the server this install came from senderId's referral and reports the outcome as a
    /// bool. It passes true after a reply whose success is not "false", and false on every other
    /// path. No payload entry of the reply is read.
    /// </summary>
    public IEnumerator isInstalledFromReferral(string senderId, string userId, string accessToken, Action<bool> success, Action<pvpError> errCallback)
    {
        CancelRequest();
        // The data part is {"senderId": senderId}; senderId is sent as a string, unchanged.
        RequestPostDataWithDict isInstalledFromReferralReq = new RequestPostDataWithDict(
            new Dictionary<string, object> { { "senderId", senderId } },
            GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(isInstalledFromReferralReq);
        }
        catch (System.Exception ex)
        {
            // A serialization failure passes false to success and sends nothing.
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            success(false);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpReferralReceiver, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // Suspends until the reply or a transport failure.
        yield return webRequest.Send();
        string resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrreferralInfo = "";
            try
            {
                PvPResultData isInstalledFromReferralResult = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A server refusal gives success(false) after errCallback reports the server's
                // fields.
                if (isInstalledFromReferralResult.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, isInstalledFromReferralResult.PvPResult.errorMsg, isInstalledFromReferralResult.PvPResult.errorCode);
                    errCallback(err2);
                    success(false);
                    yield break;
                }
                else
                {
                    ReferralInfo referralInfo = JsonConvert.DeserializeObject<ReferralInfo>(strrreferralInfo);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        pvpError err = new pvpError(false, isInstalledFromReferralResult.PvPResult.errorMsg, isInstalledFromReferralResult.PvPResult.errorCode);
                        errCallback(err);
                        // Both errCallback, flagged false, and success(true) run here, in that
                        // order.
                        success(true);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        success(false);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures give success(false) with invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                success(false);
                yield break;
            }
        }
        else
        {
            // Network errors give success(false) with Unity's text and status code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            success(false);
            yield break;
        }
    }
    /// <summary>
    /// Fetches the referral bonus and returns the referralBonus entry parsed into PvPReferralBonus.
    /// The data part of the envelope is an empty dictionary, where the other calls built with
    /// RequestPostDataWithoutDict pass an empty string.
    /// </summary>
    public IEnumerator getReferralBonus(string userId, string accessToken, Action<PvPReferralBonus> callback, Action<pvpError> errCallback)
    {
        CancelRequest();
        RequestPostDataWithoutDict getReferralBonusReq = new RequestPostDataWithoutDict(
            new Dictionary<string, object> { },
            GameAPIs.partnerNameVal, GameAPIs.versionNumberVal, GameAPIs.versionNameVal, GameAPIs.packageNameVal, userId);

        string jsonData = "";
        try
        {
            jsonData = JsonConvert.SerializeObject(getReferralBonusReq);
        }
        catch (System.Exception ex)
        {
            // Serialization failure: invalid_Request_Data and callback(null).
            pvpError err3 = new pvpError(true, "Invalid requst data", WebRequestConstants.invalid_Request_Data);
            errCallback(err3);
            callback(null);
            yield break;
        }
        UnityWebRequest webRequest = new UnityWebRequest(GameAPIs.pvpGetReferralBonus, "POST");
        byte[] jsonToSend = new System.Text.UTF8Encoding().GetBytes(jsonData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonToSend);
        webRequest.downloadHandler = new DownloadHandlerBuffer();
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("access_token", accessToken);
        webRequest.timeout = GameAPIs.requestTime;
        // resData is declared on the same line as the yield, but the body is only read after the
        // request completes, on the next line.
        yield return webRequest.Send(); string resData = "";
        resData = webRequest.downloadHandler.text;
        if (!webRequest.isNetworkError)
        {
            string strrreferralBonus = "";
            try
            {
                PvPResultData getReferralBonusRes = JsonConvert.DeserializeObject<PvPResultData>(resData);
                // A refusal reports the server's errorMsg and errorCode.
                if (getReferralBonusRes.PvPResult.success == "false")
                {
                    pvpError err2 = new pvpError(true, getReferralBonusRes.PvPResult.errorMsg, getReferralBonusRes.PvPResult.errorCode);
                    errCallback(err2);
                    callback(null);
                    yield break;
                }
                else
                {
                    // The referralBonus entry is re-serialized and parsed into PvPReferralBonus.
                    strrreferralBonus = getReferralBonusRes.PvPResult.payload["referralBonus"].ToString();
                    PvPReferralBonus referralBonus = JsonConvert.DeserializeObject<PvPReferralBonus>(strrreferralBonus);
                    if (!string.IsNullOrEmpty(resData))
                    {
                        // errCallback with a false flag precedes callback with the bonus.
                        pvpError err = new pvpError(false, getReferralBonusRes.PvPResult.errorMsg, getReferralBonusRes.PvPResult.errorCode);
                        errCallback(err);
                        callback(referralBonus);
                        yield break;
                    }
                    else
                    {
                        pvpError err1 = new pvpError(true, "Response data is empty", WebRequestConstants.null_Or_Empty_Response_Data);
                        errCallback(err1);
                        callback(null);
                        yield break;
                    }
                }

            }
            catch
            {
                // Parse failures report invalid_Response_JSON_Data.
                pvpError err3 = new pvpError(true, "Response data deserialisation error  ", WebRequestConstants.invalid_Response_JSON_Data);
                errCallback(err3);
                callback(null);
                yield break;
            }
        }
        else
        {
            // Transport failures report Unity's error and response code.
            pvpError err2 = new pvpError(true, webRequest.error, webRequest.responseCode);
            errCallback(err2);
            callback(null);
            yield break;
        }
    }
    public void CancelRequest()
    {
    }
    public void CancelRequest(UnityWebRequest webRequest)
    {
    }
}
