/*
 * Connects a Unity client to a Nakama server and drives registration, login, socket connection and
 * matchmaking through chained callbacks. Start builds a managed client and registers, registration
 * leads into login, and a successful login opens the socket. Update pumps the managed client every
 * frame so those callbacks run. The matchmaking ticket field links requests, the matched listener
 * and quit handling.
 */
using Nakama;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Text;
using UnityEngine.SceneManagement;

public class ConnectAndMatchMaking : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance to wake; the matched listener decodes tokens through it.
    /// </summary>
    public static ConnectAndMatchMaking instance;

    // Server host to connect from.
    public const string ServerHost = "127.0.0.1"; // Can be either IP address or domain name.
    public const int ServerPort = 7350;

    public const string ServerKey = "defaultkey";
    private const bool ServerSsl = false;

    public static string Bucket = "epiccricket";

    // Collection name. Can be anything.
    public static string Tournament_Collection = "tournaments";
    public static string Wallet_Collection = "wallets";
    public static string Wallet_Record = "wallet";
    public static string Team_Collection = "teams";
    public static string UserConfig_Collection = "config";
    public static string Team_Strategy_Record = "team_strategy";
    public static string Active_Tournament_Collection = "active_tournaments";
    public static string Tournament_History_Collection = "tournament_history";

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
        CreteNewClient();
        RegisterNewUser(_client, "player.test@mail.example", "password");
    }
    /// <summary>
    /// Runs each frame after Start has built the client; the cast holds only because CreteNewClient
    /// wraps it in NManagedClient, whose ExecuteActions runs the callbacks it has queued.
    /// </summary>
    private void Update()
    {
        ((NManagedClient)_client).ExecuteActions();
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
                // An address already registered falls through to login with the same credentials;
                // any other error code ends the flow here.
                if (error.Code == ErrorCode.UserRegisterInuse)
                {
                    LoginAndConnectToServer(client, EMAIL, PASSWORD);
                }
            });
    }

    public void CreteNewClient()
    {
        Nakama.INClient tempClient = new Nakama.NClient.Builder(ServerKey)
        .Host(ServerHost)
        .Port(ServerPort)
        .SSL(ServerSsl)
        .Build();
        // Update pumps this managed wrapper, so storing the raw client here would make the cast in
        // Update fail.
        _client = new NManagedClient(tempClient);
    }

    public void LoginAndConnectToServer(INClient client, string EMAIL, string PASSWORD)
    {

        NAuthenticateMessage authenticateMessage = NAuthenticateMessage.Email(EMAIL, PASSWORD);
        client.Login(authenticateMessage,
            (session) =>
            {
                Debug.Log("Player  Logged in successfully");
                // The socket opens on the field rather than the passed client; from Start both are
                // the same object.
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
        // Cancel matchmaking.
        if (_matchmakeTicket == null)
        {
            _client.Disconnect();
            return;
        }

        var matchRemoveMessage = NMatchmakeRemoveMessage.Default(_matchmakeTicket);
        // Disconnect waits inside both callbacks so the removal message goes out before the socket
        // closes, whether it succeeds or fails.
        _client.Send(matchRemoveMessage,
        (done) =>
        {
            Debug.Log("Matchmaking stopped.");
            _client.Disconnect();
        },
        (error) =>
        {
            Debug.LogErrorFormat("Send error: code '{1}' with '{0}'.", error.Message, error.Code);
            _client.Disconnect();
        });
    }

    private void SetupMatchmakeListener(INClient client)
    {
        // Setup matchmake matched listener.
        client.OnMatchmakeMatched = (matched) =>
        {
            // Clearing the ticket lets DoMatchMakingRequest send again and makes quit skip the
            // cancel step.
            _matchmakeTicket = null;
            Debug.Log("Matchmaker found an opponent.");
            List<string> userIds = new List<string>();
            JSONObject users = new JSONObject(JSONObject.Type.ARRAY);
            JSONObject data = new JSONObject();
            data.AddField("user_ids", users);
            data.AddField("tournament_name", "tournament1");
            // The id is decoded from the match token's payload.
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
        // The field is set only in the success callback, so this guard blocks a second request
        // only after the server has answered the first.
        if (_matchmakeTicket == null)
        {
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
        // A token with no dot throws IndexOutOfRangeException; the second part is read as
        // base64url and mapped to standard base64.
        String[] sv = token.Split('.');
        String base64 = sv[1].Replace('-', '+').Replace('_', '/');
        // Base64 needs a length that is a multiple of four: 10 characters gives ceil(2.5) = 3,
        // times 4 = 12, so PadRight adds two '=' signs.
        Double tmpLength = (Math.Ceiling((Double)base64.Length / 4)) * 4;
        base64 = base64.PadRight(Convert.ToInt32(tmpLength), '=');
        Byte[] bytes = Convert.FromBase64String(base64);
        // Returns index 5 after splitting the decoded UTF-8 text on double quotes; fewer than five
        // quotes throws.
        return Encoding.UTF8.GetString(bytes).Split('"')[5];
    }
}
