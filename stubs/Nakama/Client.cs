// Stand-in for the old Nakama client API: INClient, NClient, NManagedClient, sessions, errors and the socket events.
// It talks to the in-process server in Server.cs instead of a Nakama server over the network; with no network
// (Application.internetReachability, the GAME_REACHABILITY setting) its log-in and connect fail as a real client's do.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Nakama
{
    /// <summary>
    /// Every NClient call finishes before it returns. Login, Register, Connect and Send call
    /// NakamaServer.Instance directly, turn a thrown NakamaException into an NError, and invoke
    /// their callback or errback on the caller's thread. The real Nakama client works differently:
    /// its replies and socket events arrive later, from its network thread. NManagedClient queues
    /// them as the real one does, so with it they still wait until ExecuteActions.
    /// </summary>
    public enum ErrorCode
    {
        Unknown, RuntimeException, BadInput, AuthError, UserNotFound, UserRegisterInuse, UserLinkInuse, UserHandleInuse,
        StorageRejected, RuntimeFunctionNotFound, RuntimeFunctionException
    }

    public interface INError
    {
        ErrorCode Code { get; }
        string Message { get; }
    }

    public class NError : INError
    {
        public ErrorCode Code { get; private set; }
        public string Message { get; private set; }
        public NError(string message) : this(ErrorCode.Unknown, message) { }
        public NError(ErrorCode code, string message) { Code = code; Message = message; }
        public override string ToString() { return "NError(" + Code + ", " + Message + ")"; }
    }

    // Thrown by the in-process server; the client turns it into the errback's INError.
    public class NakamaException : Exception
    {
        public ErrorCode Code;
        public NakamaException(ErrorCode code, string message) : base(message) { Code = code; }
    }

    public interface INDisconnectEvent
    {
        int Code { get; }
        string Reason { get; }
    }

    public class NDisconnectEvent : INDisconnectEvent
    {
        public int Code { get; private set; }
        public string Reason { get; private set; }
        public NDisconnectEvent(int code, string reason) { Code = code; Reason = reason; }
    }

    public interface INSession
    {
        string Id { get; }
        string Token { get; }
        bool HasExpired(DateTime dateTime);
    }

    // A session token is "header.payload.signature"; the payload (base64 JSON) holds the user id, handle and expiry (unix seconds).
    public class NSession : INSession
    {
        public string Id { get; private set; }
        public string Handle { get; private set; }
        public string Token { get; private set; }
        public long ExpiresAt { get; private set; }

        public bool HasExpired(DateTime dateTime)
        {
            return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds() >= ExpiresAt;
        }

        public static INSession Restore(string token)
        {
            JObject payload = JObject.Parse(Encoding.UTF8.GetString(Base64Decode(token.Split('.')[1])));
            return new NSession { Token = token, Id = (string)payload["uid"], Handle = (string)payload["han"], ExpiresAt = (long)payload["exp"] };
        }

        internal static string Base64(string text) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('='); }

        internal static byte[] Base64Decode(string text)
        {
            return Convert.FromBase64String(text.PadRight((text.Length + 3) / 4 * 4, '='));
        }
    }

    public interface INAuthenticateMessage { }

    public class NAuthenticateMessage : INAuthenticateMessage
    {
        internal string Kind, Id, Secret;
        public static NAuthenticateMessage Device(string id) { return new NAuthenticateMessage { Kind = "device", Id = id }; }
        public static NAuthenticateMessage Email(string email, string password) { return new NAuthenticateMessage { Kind = "email", Id = email, Secret = password }; }
        public static NAuthenticateMessage Google(string oauthToken) { return new NAuthenticateMessage { Kind = "google", Id = oauthToken }; }
    }

    public interface INClient
    {
        Action<INDisconnectEvent> OnDisconnect { get; set; }
        Action<INError> OnError { get; set; }
        Action<INMatchmakeMatched> OnMatchmakeMatched { get; set; }
        // The server's clock (UTC milliseconds).
        long ServerTime { get; }
        void Login(INAuthenticateMessage message, Action<INSession> callback, Action<INError> errback);
        void Register(INAuthenticateMessage message, Action<INSession> callback, Action<INError> errback);
        void Connect(INSession session);
        void Connect(INSession session, Action<bool> callback);
        void Disconnect();
        void Send<T>(INCollatedMessage<T> message, Action<T> callback, Action<INError> errback);
    }

    // The client: login and register go straight to the server; Send needs a connected socket (Connect with a valid session).
    public class NClient : INClient
    {
        public Action<INDisconnectEvent> OnDisconnect { get; set; }
        public Action<INError> OnError { get; set; }
        public Action<INMatchmakeMatched> OnMatchmakeMatched { get; set; }
        public long ServerTime { get { return NakamaServer.Instance.NowMs; } }
        internal string ConnectedUserId;
        internal NakamaServer ConnectedTo;

        // Builds a client of the in-process server (the address, key and timeouts have nothing to reach).
        public class Builder
        {
            public Builder(string serverKey) { }
            public Builder Host(string host) { return this; }
            public Builder Port(int port) { return this; }
            public Builder SSL(bool enable) { return this; }
            public Builder ConnectTimeout(uint milliseconds) { return this; }
            public Builder Timeout(uint milliseconds) { return this; }
            public INClient Build() { return new NClient(); }
        }

        public void Login(INAuthenticateMessage message, Action<INSession> callback, Action<INError> errback)
        {
            Authenticate((NAuthenticateMessage)message, false, callback, errback);
        }

        public void Register(INAuthenticateMessage message, Action<INSession> callback, Action<INError> errback)
        {
            Authenticate((NAuthenticateMessage)message, true, callback, errback);
        }

        // Without a network the server's host name can't be resolved.
        static bool Offline { get { return UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable; } }

        void Authenticate(NAuthenticateMessage m, bool create, Action<INSession> callback, Action<INError> errback)
        {
            if (Offline) { errback?.Invoke(new NError(ErrorCode.RuntimeException, "NameResolutionFailure")); return; }
            string token;
            try { token = NakamaServer.Instance.Authenticate(m.Kind, m.Id, m.Secret, create); }
            catch (NakamaException e) { errback?.Invoke(new NError(e.Code, e.Message)); return; }
            callback?.Invoke(NSession.Restore(token));
        }

        public void Connect(INSession session) { Connect(session, null); }

        public void Connect(INSession session, Action<bool> callback)
        {
            var server = NakamaServer.Instance;
            string userId = session == null || Offline ? null : server.CheckToken(session.Token);
            if (userId != null)
            {
                // A connect on a connected client replaces its socket; only a socket left on another server is closed.
                if (ConnectedTo != null && ConnectedTo != server) ConnectedTo.Disconnect(this, false);
                ConnectedUserId = userId;
                ConnectedTo = server;
                server.Connect(this);
            }
            callback?.Invoke(userId != null);
        }

        public void Disconnect()
        {
            if (ConnectedTo != null) ConnectedTo.Disconnect(this, true);
        }

        // Called by the server when the socket closes.
        internal void Closed(INDisconnectEvent evt)
        {
            ConnectedUserId = null;
            ConnectedTo = null;
            OnDisconnect?.Invoke(evt);
        }

        public void Send<T>(INCollatedMessage<T> message, Action<T> callback, Action<INError> errback)
        {
            var server = NakamaServer.Instance;
            if (ConnectedUserId == null || ConnectedTo != server)
            {
                errback?.Invoke(new NError(ErrorCode.Unknown, "Socket is not connected"));
                return;
            }
            T result;
            try { result = ((NCollatedMessage<T>)message).Apply(server, ConnectedUserId); }
            catch (NakamaException e) { errback?.Invoke(new NError(e.Code, e.Message)); return; }
            callback?.Invoke(result);
            // Waiting tickets are matched after the reply to the request that added one.
            server.RunMatchmaker();
        }
    }

    // Holds every callback and event of the client it wraps until ExecuteActions runs them (once per frame, on the game's thread).
    public class NManagedClient : INClient
    {
        readonly INClient client;
        readonly Queue<Action> actions = new Queue<Action>();
        public Action<INDisconnectEvent> OnDisconnect { get; set; }
        public Action<INError> OnError { get; set; }
        public Action<INMatchmakeMatched> OnMatchmakeMatched { get; set; }
        public long ServerTime { get { return client.ServerTime; } }

        public NManagedClient(INClient client)
        {
            this.client = client;
            client.OnDisconnect = evt => Enqueue(() => OnDisconnect?.Invoke(evt));
            client.OnError = err => Enqueue(() => OnError?.Invoke(err));
            client.OnMatchmakeMatched = matched => Enqueue(() => OnMatchmakeMatched?.Invoke(matched));
        }

        void Enqueue(Action a) { actions.Enqueue(a); }

        Action<T> Later<T>(Action<T> a) { return a == null ? null : (Action<T>)(v => Enqueue(() => a(v))); }

        public void ExecuteActions()
        {
            int count = actions.Count;
            for (int i = 0; i < count && actions.Count > 0; i++) actions.Dequeue()();
        }

        public void Login(INAuthenticateMessage message, Action<INSession> callback, Action<INError> errback) { client.Login(message, Later(callback), Later(errback)); }
        public void Register(INAuthenticateMessage message, Action<INSession> callback, Action<INError> errback) { client.Register(message, Later(callback), Later(errback)); }
        public void Connect(INSession session) { client.Connect(session); }
        public void Connect(INSession session, Action<bool> callback) { client.Connect(session, Later(callback)); }
        public void Disconnect() { client.Disconnect(); }
        public void Send<T>(INCollatedMessage<T> message, Action<T> callback, Action<INError> errback) { client.Send(message, Later(callback), Later(errback)); }
    }
}
