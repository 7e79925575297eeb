/*
 * Handles Nakama registration, login, socket connection and matchmaking for a client supplied by
 * the caller, through chained callbacks. RegisterNewUser leads into LoginAndConnectToServer, which
 * stores the client in a field only after login succeeds and then opens the socket on it. The
 * matchmaking ticket field is set when the pool accepts a request and cleared when a match is
 * found, gating new requests. Start, Update and OnApplicationQuit are empty, so nothing here
 * creates the client or cancels matchmaking on exit.
 */
using Nakama;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Text;
using UnityEngine.SceneManagement;

public class NakamaManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance to wake; the matched listener decodes tokens through it.
    /// </summary>
    public static NakamaManager instance;

    public String team_strategy_version = "";

    // Bucket name;
    public static string Bucket = "epiccricket";

    // Collection name. Can be anything.
    public static string Tournament_Collection = "tournaments";
    public static string Wallet_Collection = "wallets";
    public static string Wallet_Record = "wallet";
    public static string Team_Collection = "teams_strategy";
    public static string UserConfig_Collection = "config";
    public static string Team_Strategy_Record = "team_strategy";
    public static string Active_Tournament_Collection = "active_tournaments";
    public static string Tournament_History_Collection = "tournament_history";
    public static string Users_Stats_Collection = "users_stats";
    public static string User_Stats_Record = "user_stats";
    public static string Bots_Collection = "configuration";
    public static string Bots_Record = "bots_config";

    public static int poolSize = 3;

    // Handle to the matchmaking request.
    private INMatchmakeTicket _matchmakeTicket;
    private INMatch _match;
    private INClient _client;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
    }
    private void Update()
    {
    }

    public void RegisterNewUser(INClient client, string EMAIL, string PASSWORD)
    {
        client.OnDisconnect = (evt) =>
        {
            Debug.Log("Player Disconnected from the server");
        };
        NAuthenticateMessage authenticateMessage = NAuthenticateMessage.Email(EMAIL, PASSWORD);
        client.Register(authenticateMessage,
            (session) =>
            {

                Debug.Log("Player's Registration successful");
                LoginAndConnectToServer(client, EMAIL, PASSWORD);
            }, (error) => {
                // Only an address already in use falls back to login; other error codes end the
                // flow without a log.
                if (error.Code == ErrorCode.UserRegisterInuse)
                {
                    LoginAndConnectToServer(client, EMAIL, PASSWORD);
                }
            });
    }

    public void CreteNewClient()
    {
    }

    public void LoginAndConnectToServer(INClient client, string EMAIL, string PASSWORD)
    {
        NAuthenticateMessage authenticateMessage = NAuthenticateMessage.Email(EMAIL, PASSWORD);
        client.Login(authenticateMessage,
            (session) =>
            {
                Debug.Log("Player  Logged in successfully");
                // The field is assigned only here, so it stays null until a login succeeds.
                _client = client;
                _client.Connect(session, (connected) =>
                {
                    Debug.Log("Socket connected");
                });

            },
            (error) =>
            {
                Debug.LogErrorFormat("Email login '{0}' failed: {1}", EMAIL, error);
            });
    }

    public void Logout()
    {

    }

    private void OnApplicationQuit()
    {
    }

    private void SetupMatchmakeListener(INClient client)
    {
        // Setup matchmake matched listener.
        client.OnMatchmakeMatched = (matched) =>
        {
            // Clearing the ticket reopens the guard in DoMatchMakingRequest.
            _matchmakeTicket = null;
            Debug.Log("Matchmaker found an opponent.");
            List<string> userIds = new List<string>();
            JSONObject users = new JSONObject(JSONObject.Type.ARRAY);
            JSONObject data = new JSONObject();
            data.AddField("user_ids", users);
            data.AddField("tournament_name", "tournament1");
            data.AddField("tournament_id", instance.getMatchIdFromMatchToken(matched.Token.Token));
            foreach (var presence in matched.Presence)
            {
                Debug.LogFormat("Presence initial state: User '{0}' is in the match.", presence.UserId);
                userIds.Add(presence.UserId);
                users.Add(presence.UserId);
            }
            data.ToString();
        };
    }

    // Request matchmaking with properties.
    public void DoMatchMakingRequest(INClient client, string tournament_name)
    {
        // The ticket is stored only in the success callback, so this guard stops a repeat request
        // only once the server has answered.
        if (_matchmakeTicket == null)
        {
            // poolSize, 3 by default, is passed as the builder's count.
            NMatchmakeAddMessage.Builder builder = new NMatchmakeAddMessage.Builder(poolSize);
            builder.AddProperty("tournament_name", new HashSet<string> { tournament_name });
            client.Send(builder.Build(),
            (ticket) =>
            {
                _matchmakeTicket = ticket;
                Debug.Log("Added to the pool by Matchmaker");
            },
            (error) =>
            {
                Debug.LogErrorFormat("Send error : code '{1}' with '{0}'.", error.Message, error.Code);
            });
        }
    }



    // Function to get matchid from token
    public String getMatchIdFromMatchToken(String token) {
        // A token without a dot throws IndexOutOfRangeException; the second part is treated as
        // base64url and mapped to standard base64.
        String[] sv = token.Split('.');
        String base64 = sv[1].Replace('-', '+').Replace('_', '/');
        // Rounds the length up to a multiple of four for padding: 22 characters gives ceil(5.5) =
        // 6, so 24, and two '=' are appended.
        Double tmpLength = (Math.Ceiling((Double)base64.Length / 4)) * 4;
        base64 = base64.PadRight(Convert.ToInt32(tmpLength), '=');
        Byte[] bytes = Convert.FromBase64String(base64);
        // Returns index 5 of the decoded UTF-8 text split on double quotes; the value depends on
        // where quotes fall, and fewer than five throws.
        return Encoding.UTF8.GetString(bytes).Split('"')[5];
    }
}
