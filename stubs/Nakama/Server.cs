// Stand-in for the Nakama server: a plain in-process server behind the client stand-in.
// It keeps users (device, e-mail and Google ids, handle, metadata), storage objects with their read and write permissions,
// the open sockets, the matchmaker's waiting tickets and the runtime RPCs (registered by GameModule.cs). Users and storage are
// kept in a file under the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Nakama
{
    /// <summary>
    /// Holds one database per Application.persistentDataPath. Instance rebuilds the server whenever
    /// that path changes, loading nakama-server.json or, if the file is absent, starting with a
    /// fresh random signing secret and GameModule's seed data. Authenticate, UpdateSelf, Link,
    /// UpdateObject and each successful Rpc write the whole state back through Save; Write and
    /// Delete do not save on their own. Sockets, matchmaker tickets, RPC handlers and ClockOffsetMs
    /// are kept only in memory, and GameModule.Install registers the handlers again on every
    /// construction. Session tokens are HS256 JWTs signed with the stored secret, so they survive a
    /// reload but not Reset, and their expiry is judged by NowSeconds, which includes
    /// ClockOffsetMs.
    /// </summary>
    public class NakamaServer
    {
        public class User
        {
            public string Id, Handle, Metadata = "{}", Email, PasswordHash, GoogleId;
            public List<string> Devices = new List<string>();
        }

        public class StoredObject
        {
            public string Bucket, Collection, Record, UserId, Value, Version;
            public StoragePermissionRead Read;
            public StoragePermissionWrite Write;
        }

        class State
        {
            public string Secret;
            public List<User> Users = new List<User>();
            public List<StoredObject> Objects = new List<StoredObject>();
        }

        class Ticket
        {
            public string Id, UserId;
            public long Required;
            public Dictionary<string, HashSet<string>> Properties;
        }

        public const long TokenExpirySeconds = 24 * 3600;
        static NakamaServer instance;
        readonly string file;
        readonly State state;
        readonly List<NClient> sockets = new List<NClient>();
        readonly List<Ticket> tickets = new List<Ticket>();
        readonly Dictionary<string, Func<string, string, string>> rpcs = new Dictionary<string, Func<string, string, string>>();
        // Runs for each new account (the game's module gives it a wallet).
        internal Action<string> AfterRegister;
        // Moves the server's clock (a test's way to let time pass).
        public long ClockOffsetMs;

        // The server of the current data folder (created, or loaded from its file, on first use).
        public static NakamaServer Instance
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "nakama-server.json");
                if (instance == null || instance.file != path) instance = new NakamaServer(path);
                return instance;
            }
        }

        // Wipes the server's database: the next use starts a fresh server.
        public static void Reset()
        {
            if (instance != null) foreach (var c in instance.sockets.ToArray()) instance.Disconnect(c, false);
            string path = Path.Combine(Application.persistentDataPath, "nakama-server.json");
            if (File.Exists(path)) File.Delete(path);
            instance = null;
        }

        NakamaServer(string file)
        {
            this.file = file;
            GameModule.Install(this);
            if (File.Exists(file)) state = JsonConvert.DeserializeObject<State>(File.ReadAllText(file));
            else
            {
                state = new State { Secret = Guid.NewGuid().ToString("N") };
                GameModule.Seed(this);
                Save();
            }
        }

        internal void Save() { File.WriteAllText(file, JsonConvert.SerializeObject(state)); }

        public long NowMs { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ClockOffsetMs; } }
        public long NowSeconds { get { return NowMs / 1000; } }

        // ---- users and sessions ----
        public User FindUser(string userId) { return state.Users.FirstOrDefault(u => u.Id == userId); }

        internal User CreateUser(string handle)
        {
            var user = new User { Id = Guid.NewGuid().ToString(), Handle = handle };
            while (user.Handle == null || state.Users.Any(u => u.Handle == user.Handle))
                user.Handle = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            state.Users.Add(user);
            return user;
        }

        /// <summary>
        /// Passwords are kept as a SHA-256 digest of their UTF-8 text, where the Nakama server
        /// stores a bcrypt hash.
        /// </summary>
        static string Hash(string text)
        {
            using (var sha = SHA256.Create()) return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")));
        }

        User FindByCredential(string kind, string id)
        {
            if (kind == "device") return state.Users.FirstOrDefault(u => u.Devices.Contains(id));
            if (kind == "email") return state.Users.FirstOrDefault(u => u.Email == id);
            return state.Users.FirstOrDefault(u => u.GoogleId == id);
        }

        // Logs in (or, with create, registers) by a device id, an e-mail and password, or a Google token; answers a session token.
        internal string Authenticate(string kind, string id, string secret, bool create)
        {
            if (string.IsNullOrEmpty(id)) throw new NakamaException(ErrorCode.BadInput, "An id is required for " + kind + " authentication");
            User user = FindByCredential(kind, id);
            if (create)
            {
                if (user != null) throw new NakamaException(ErrorCode.UserRegisterInuse, "This " + kind + " is already registered");
                user = CreateUser(null);
                if (kind == "device") user.Devices.Add(id);
                else if (kind == "email") { user.Email = id; user.PasswordHash = Hash(secret); }
                else user.GoogleId = id;
                AfterRegister?.Invoke(user.Id);
                Save();
            }
            else
            {
                if (user == null) throw new NakamaException(ErrorCode.UserNotFound, "User not found");
                if (kind == "email" && user.PasswordHash != Hash(secret)) throw new NakamaException(ErrorCode.AuthError, "Invalid credentials");
            }
            return IssueToken(user);
        }

        string Sign(string data)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(state.Secret)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).TrimEnd('=');
        }

        string IssueToken(User user)
        {
            string head = NSession.Base64("{\"alg\":\"HS256\",\"typ\":\"JWT\"}");
            var payload = new JObject { ["uid"] = user.Id, ["han"] = user.Handle, ["exp"] = NowSeconds + TokenExpirySeconds };
            string body = head + "." + NSession.Base64(payload.ToString(Formatting.None));
            return body + "." + Sign(body);
        }

        // The user id of a token this server signed, still valid by the server's clock; else null.
        internal string CheckToken(string token)
        {
            string[] parts = (token ?? "").Split('.');
            if (parts.Length != 3 || Sign(parts[0] + "." + parts[1]) != parts[2]) return null;
            var session = (NSession)NSession.Restore(token);
            if (session.ExpiresAt <= NowSeconds || FindUser(session.Id) == null) return null;
            return session.Id;
        }

        internal INSelf FetchSelf(string userId)
        {
            User u = FindUser(userId);
            return new NSelf { Id = u.Id, Handle = u.Handle, Metadata = u.Metadata };
        }

        internal void UpdateSelf(string userId, string handle, string metadata)
        {
            User u = FindUser(userId);
            if (handle != null)
            {
                if (handle.Length == 0) throw new NakamaException(ErrorCode.BadInput, "Handle must not be empty");
                if (state.Users.Any(o => o.Handle == handle && o != u)) throw new NakamaException(ErrorCode.UserHandleInuse, "Handle is in use");
                u.Handle = handle;
            }
            if (metadata != null)
            {
                try { JObject.Parse(metadata); }
                catch (JsonException) { throw new NakamaException(ErrorCode.BadInput, "Metadata must be a JSON object"); }
                u.Metadata = metadata;
            }
            Save();
        }

        internal void Link(string userId, string kind, string id)
        {
            if (string.IsNullOrEmpty(id)) throw new NakamaException(ErrorCode.BadInput, "An id is required to link " + kind);
            User owner = FindByCredential(kind, id);
            if (owner != null && owner.Id != userId) throw new NakamaException(ErrorCode.UserLinkInuse, "This " + kind + " is linked to another user");
            User u = FindUser(userId);
            if (kind == "device") { if (!u.Devices.Contains(id)) u.Devices.Add(id); }
            else u.GoogleId = id;
            Save();
        }

        // ---- sockets ----
        internal void Connect(NClient client) { if (!sockets.Contains(client)) sockets.Add(client); }

        internal void Disconnect(NClient client, bool byClient)
        {
            if (!sockets.Remove(client)) return;
            if (!sockets.Any(s => s.ConnectedUserId == client.ConnectedUserId)) tickets.RemoveAll(t => t.UserId == client.ConnectedUserId);
            client.Closed(new NDisconnectEvent(byClient ? 1000 : 1006, byClient ? "Closed by the client" : "Connection lost"));
        }

        // Closes the sockets of one user (or of everyone with null), as a lost connection does.
        public void DropConnections(string userId = null)
        {
            foreach (var c in sockets.Where(s => userId == null || s.ConnectedUserId == userId).ToArray()) Disconnect(c, false);
        }

        public bool IsConnected(string userId) { return sockets.Any(s => s.ConnectedUserId == userId); }

        // ---- matchmaker ----
        internal INMatchmakeTicket AddTicket(string userId, long required, Dictionary<string, HashSet<string>> properties)
        {
            if (required < 1) throw new NakamaException(ErrorCode.BadInput, "Required count must be at least 1");
            var t = new Ticket { Id = Guid.NewGuid().ToString(), UserId = userId, Required = required, Properties = properties };
            tickets.Add(t);
            return new NMatchmakeTicket { Ticket = t.Id };
        }

        internal void RemoveTicket(string userId, string ticketId)
        {
            if (tickets.RemoveAll(t => t.Id == ticketId && t.UserId == userId) == 0)
                throw new NakamaException(ErrorCode.BadInput, "Matchmaking ticket not found");
        }

        public int WaitingTickets { get { return tickets.Count; } }

        static bool SamePool(Ticket a, Ticket b)
        {
            return a.Required == b.Required && a.Properties.Count == b.Properties.Count
                && a.Properties.All(p => b.Properties.TryGetValue(p.Key, out var v) && v.Overlaps(p.Value));
        }

        // Forms a match from each group of waiting tickets that fills its required count, and tells every matched user.
        internal void RunMatchmaker()
        {
            // Matching happens only when this is called, unlike the Nakama server, which matches
            // waiting tickets on its own.
            foreach (var first in tickets.ToArray())
            {
                if (!tickets.Contains(first)) continue;
                var group = new List<Ticket> { first };
                foreach (var t in tickets)
                    if (group.Count < first.Required && t != first && group.All(g => g.UserId != t.UserId) && SamePool(first, t)) group.Add(t);
                if (group.Count < first.Required) continue;
                foreach (var t in group) tickets.Remove(t);
                string head = NSession.Base64("{\"alg\":\"HS256\",\"typ\":\"JWT\"}");
                string body = head + "." + NSession.Base64("{\"exp\":" + (NowSeconds + 30) + ",\"mid\":\"" + Guid.NewGuid() + "\"}");
                var token = new NMatchToken { Token = body + "." + Sign(body) };
                var presence = group.Select(t => (INUserPresence)new NUserPresence { UserId = t.UserId }).ToList();
                foreach (var t in group)
                    foreach (var s in sockets.Where(s => s.ConnectedUserId == t.UserId).ToArray())
                        s.OnMatchmakeMatched?.Invoke(new NMatchmakeMatched { Ticket = new NMatchmakeTicket { Ticket = t.Id }, Token = token, Presence = presence });
            }
        }

        // ---- storage ----
        StoredObject Find(string bucket, string collection, string record, string userId)
        {
            return state.Objects.FirstOrDefault(o => o.Bucket == bucket && o.Collection == collection && o.Record == record && o.UserId == (userId ?? ""));
        }

        static bool CanRead(StoredObject o, string caller)
        {
            return o.Read == StoragePermissionRead.PublicRead || (o.Read == StoragePermissionRead.OwnerRead && o.UserId == caller);
        }

        static NStorageData Data(StoredObject o)
        {
            return new NStorageData { Bucket = o.Bucket, Collection = o.Collection, Record = o.Record, UserId = o.UserId, Value = o.Value, Version = o.Version, PermissionRead = o.Read, PermissionWrite = o.Write };
        }

        static string VersionOf(string value)
        {
            using (var md5 = MD5.Create()) return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", "").ToLowerInvariant();
        }

        internal INResultSet<INStorageData> Fetch(string caller, List<string[]> keys)
        {
            var found = new List<INStorageData>();
            foreach (var k in keys)
            {
                var o = Find(k[0], k[1], k[2], k[3]);
                if (o != null && CanRead(o, caller)) found.Add(Data(o));
            }
            return new NResultSet<INStorageData>(found);
        }

        internal INResultSet<INStorageData> List(string caller, string bucket, string collection, string userId)
        {
            return new NResultSet<INStorageData>(state.Objects
                .Where(o => o.Bucket == bucket && o.Collection == collection && o.UserId == userId && CanRead(o, caller))
                .Select(o => (INStorageData)Data(o)).ToList());
        }

        internal INStorageKey UpdateObject(string caller, string bucket, string collection, string record, string version,
            StoragePermissionRead read, StoragePermissionWrite write, List<NStorageUpdateMessage.StorageUpdate> ops)
        {
            var o = Find(bucket, collection, record, caller);
            if (o != null && o.Write == StoragePermissionWrite.NoWrite) throw new NakamaException(ErrorCode.StorageRejected, "Storage write rejected: no write permission");
            if (!string.IsNullOrEmpty(version) && (o == null || o.Version != version)) throw new NakamaException(ErrorCode.StorageRejected, "Storage write rejected: version mismatch");
            JObject value = o == null ? new JObject() : JObject.Parse(o.Value);
            foreach (var op in ops) ApplyOp(value, op);
            o = Write(bucket, collection, record, caller, value.ToString(Formatting.None), read, write);
            Save();
            return Data(o);
        }

        static void ApplyOp(JObject root, NStorageUpdateMessage.StorageUpdate op)
        {
            string[] path = op.Path.TrimStart('/').Split('/');
            JObject parent = root;
            for (int i = 0; i < path.Length - 1; i++)
            {
                if (!(parent[path[i]] is JObject next))
                {
                    if (op.Op != "init") throw new NakamaException(ErrorCode.StorageRejected, "Storage update rejected: no value at " + op.Path);
                    next = new JObject();
                    parent[path[i]] = next;
                }
                parent = next;
            }
            string last = path[path.Length - 1];
            bool present = parent.ContainsKey(last);
            if (op.Op == "init" && present) return;
            if (op.Op == "replace" && !present) throw new NakamaException(ErrorCode.StorageRejected, "Storage update rejected: no value at " + op.Path);
            parent[last] = JToken.Parse(op.Value);
        }

        // Server-side storage access (the runtime's): no permission checks.
        internal StoredObject Write(string bucket, string collection, string record, string userId, string value, StoragePermissionRead read, StoragePermissionWrite write)
        {
            var o = Find(bucket, collection, record, userId);
            if (o == null) state.Objects.Add(o = new StoredObject { Bucket = bucket, Collection = collection, Record = record, UserId = userId ?? "" });
            o.Value = value;
            o.Version = VersionOf(value);
            o.Read = read;
            o.Write = write;
            return o;
        }

        public string Read(string bucket, string collection, string record, string userId)
        {
            return Find(bucket, collection, record, userId)?.Value;
        }

        internal void Delete(string bucket, string collection, string record, string userId)
        {
            state.Objects.RemoveAll(o => o.Bucket == bucket && o.Collection == collection && o.Record == record && o.UserId == (userId ?? ""));
        }

        // ---- runtime RPCs ----
        internal void RegisterRpc(string id, Func<string, string, string> handler) { rpcs[id] = handler; }

        internal string Rpc(string userId, string id, string payload)
        {
            if (!rpcs.TryGetValue(id ?? "", out var handler)) throw new NakamaException(ErrorCode.RuntimeFunctionNotFound, "RPC function not found: " + id);
            string reply;
            try { reply = handler(userId, payload ?? ""); }
            catch (NakamaException) { throw; }
            catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidCastException || e is ArgumentException || e is NullReferenceException)
            {
                throw new NakamaException(ErrorCode.RuntimeFunctionException, "Bad RPC payload: " + e.Message);
            }
            Save();
            return reply;
        }
    }
}
