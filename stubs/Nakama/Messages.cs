// Stand-in for the old Nakama client's socket messages (self, links, storage, matchmaker, runtime RPC) and their results.
// The in-process server in Server.cs answers each message.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Nakama
{
    public interface INCollatedMessage<T>
    {
        string Payload { get; }
    }

    public abstract class NCollatedMessage<T> : INCollatedMessage<T>
    {
        /// <summary>
        /// Payload here is a JSON description built by Describe, and for a storage update it gives
        /// only the count of records, unlike the old Nakama client, whose collated messages carry
        /// the protobuf Envelope that is sent on the socket.
        /// </summary>
        public string Payload { get { return Describe().ToString(Newtonsoft.Json.Formatting.None); } }
        internal abstract JObject Describe();
        /// <summary>
        /// This stub carries out each message by calling the in-process NakamaServer directly with
        /// the caller's user id, where the client sends the message over the socket and waits for
        /// the server's reply.
        /// </summary>
        internal abstract T Apply(NakamaServer server, string userId);
    }

    public interface INResultSet<T>
    {
        IList<T> Results { get; }
    }

    public class NResultSet<T> : INResultSet<T>
    {
        public IList<T> Results { get; private set; }
        public NResultSet(IList<T> results) { Results = results; }
    }

    public interface INSelf
    {
        string Id { get; }
        string Handle { get; }
        string Metadata { get; }
    }

    public class NSelf : INSelf
    {
        public string Id { get; internal set; }
        public string Handle { get; internal set; }
        public string Metadata { get; internal set; }
        public override string ToString() { return "NSelf(id=" + Id + ", handle=" + Handle + ", metadata=" + Metadata + ")"; }
    }

    public class NSelfFetchMessage : NCollatedMessage<INSelf>
    {
        public static NSelfFetchMessage Default() { return new NSelfFetchMessage(); }
        internal override JObject Describe() { return new JObject { ["self_fetch"] = new JObject() }; }
        internal override INSelf Apply(NakamaServer server, string userId) { return server.FetchSelf(userId); }
    }

    public class NSelfUpdateMessage : NCollatedMessage<bool>
    {
        string handle, metadata;
        internal override JObject Describe() { return new JObject { ["self_update"] = new JObject { ["handle"] = handle, ["metadata"] = metadata } }; }
        internal override bool Apply(NakamaServer server, string userId) { server.UpdateSelf(userId, handle, metadata); return true; }

        public class Builder
        {
            readonly NSelfUpdateMessage m = new NSelfUpdateMessage();
            public Builder Handle(string handle) { m.handle = handle; return this; }
            public Builder Metadata(string metadata) { m.metadata = metadata; return this; }
            public NSelfUpdateMessage Build() { return m; }
        }
    }

    public class NSelfLinkMessage : NCollatedMessage<bool>
    {
        string kind, id;
        public static NSelfLinkMessage Device(string id) { return new NSelfLinkMessage { kind = "device", id = id }; }
        public static NSelfLinkMessage Google(string oauthToken) { return new NSelfLinkMessage { kind = "google", id = oauthToken }; }
        internal override JObject Describe() { return new JObject { ["self_link"] = new JObject { [kind] = id } }; }
        internal override bool Apply(NakamaServer server, string userId) { server.Link(userId, kind, id); return true; }
    }

    // ---- matchmaker ----
    public interface INMatchmakeTicket
    {
        string Ticket { get; }
    }

    public class NMatchmakeTicket : INMatchmakeTicket
    {
        public string Ticket { get; internal set; }
    }

    public interface INUserPresence
    {
        string UserId { get; }
    }

    public class NUserPresence : INUserPresence
    {
        public string UserId { get; internal set; }
    }

    public interface INMatchToken
    {
        string Token { get; }
    }

    public class NMatchToken : INMatchToken
    {
        public string Token { get; internal set; }
    }

    public interface INMatchmakeMatched
    {
        INMatchmakeTicket Ticket { get; }
        INMatchToken Token { get; }
        IList<INUserPresence> Presence { get; }
    }

    public class NMatchmakeMatched : INMatchmakeMatched
    {
        public INMatchmakeTicket Ticket { get; internal set; }
        public INMatchToken Token { get; internal set; }
        public IList<INUserPresence> Presence { get; internal set; }
    }

    // A joined match (the game keeps the field but never joins one).
    public interface INMatch { }

    public class NMatchmakeAddMessage : NCollatedMessage<INMatchmakeTicket>
    {
        internal long RequiredCount;
        internal readonly Dictionary<string, HashSet<string>> Properties = new Dictionary<string, HashSet<string>>();
        internal override JObject Describe() { return new JObject { ["matchmake_add"] = new JObject { ["required_count"] = RequiredCount, ["properties"] = JObject.FromObject(Properties) } }; }
        internal override INMatchmakeTicket Apply(NakamaServer server, string userId) { return server.AddTicket(userId, RequiredCount, Properties); }

        public class Builder
        {
            readonly NMatchmakeAddMessage m = new NMatchmakeAddMessage();
            public Builder(long requiredCount) { m.RequiredCount = requiredCount; }
            public Builder AddProperty(string key, HashSet<string> values) { m.Properties[key] = new HashSet<string>(values); return this; }
            public NMatchmakeAddMessage Build() { return m; }
        }
    }

    public class NMatchmakeRemoveMessage : NCollatedMessage<bool>
    {
        INMatchmakeTicket ticket;
        public static NMatchmakeRemoveMessage Default(INMatchmakeTicket ticket) { return new NMatchmakeRemoveMessage { ticket = ticket }; }
        internal override JObject Describe() { return new JObject { ["matchmake_remove"] = new JObject { ["ticket"] = ticket?.Ticket } }; }
        internal override bool Apply(NakamaServer server, string userId) { server.RemoveTicket(userId, ticket?.Ticket); return true; }
    }

    // ---- storage ----
    public enum StoragePermissionRead { NoRead = 0, OwnerRead = 1, PublicRead = 2 }
    public enum StoragePermissionWrite { NoWrite = 0, OwnerWrite = 1 }

    public interface INStorageKey
    {
        string Bucket { get; }
        string Collection { get; }
        string Record { get; }
        string Version { get; }
    }

    public interface INStorageData : INStorageKey
    {
        string UserId { get; }
        string Value { get; }
        StoragePermissionRead PermissionRead { get; }
        StoragePermissionWrite PermissionWrite { get; }
    }

    public class NStorageData : INStorageData
    {
        public string Bucket { get; set; }
        public string Collection { get; set; }
        public string Record { get; set; }
        public string UserId { get; set; }
        public string Value { get; set; }
        public string Version { get; set; }
        public StoragePermissionRead PermissionRead { get; set; }
        public StoragePermissionWrite PermissionWrite { get; set; }
    }

    public class NStorageFetchMessage : NCollatedMessage<INResultSet<INStorageData>>
    {
        readonly List<string[]> keys = new List<string[]>();
        internal override JObject Describe() { return new JObject { ["storage_fetch"] = JArray.FromObject(keys) }; }
        internal override INResultSet<INStorageData> Apply(NakamaServer server, string userId) { return server.Fetch(userId, keys); }

        public class Builder
        {
            readonly NStorageFetchMessage m = new NStorageFetchMessage();
            public Builder Fetch(string bucket, string collection, string record, string userId)
            {
                m.keys.Add(new[] { bucket, collection, record, userId ?? "" });
                return this;
            }
            public NStorageFetchMessage Build() { return m; }
        }
    }

    public class NStorageListMessage : NCollatedMessage<INResultSet<INStorageData>>
    {
        string bucket, collection, userId;
        internal override JObject Describe() { return new JObject { ["storage_list"] = new JObject { ["bucket"] = bucket, ["collection"] = collection, ["user_id"] = userId } }; }
        internal override INResultSet<INStorageData> Apply(NakamaServer server, string caller) { return server.List(caller, bucket, collection, userId ?? ""); }

        public class Builder
        {
            readonly NStorageListMessage m = new NStorageListMessage();
            public Builder Bucket(string bucket) { m.bucket = bucket; return this; }
            public Builder Collection(string collection) { m.collection = collection; return this; }
            public Builder UserId(string userId) { m.userId = userId; return this; }
            public NStorageListMessage Build() { return m; }
        }
    }

    // Updates one record by JSON-pointer operations: Init sets a path that is absent, Replace sets a path that is present.
    public class NStorageUpdateMessage : NCollatedMessage<INResultSet<INStorageKey>>
    {
        internal class Update
        {
            internal string Bucket, Collection, Record, Version;
            internal StoragePermissionRead Read;
            internal StoragePermissionWrite Write;
            internal List<StorageUpdate> Ops;
        }

        public class StorageUpdate
        {
            internal string Op, Path, Value;
        }

        readonly List<Update> updates = new List<Update>();
        internal override JObject Describe() { return new JObject { ["storage_update"] = updates.Count }; }
        internal override INResultSet<INStorageKey> Apply(NakamaServer server, string userId)
        {
            var keys = new List<INStorageKey>();
            foreach (var u in updates) keys.Add(server.UpdateObject(userId, u.Bucket, u.Collection, u.Record, u.Version, u.Read, u.Write, u.Ops));
            return new NResultSet<INStorageKey>(keys);
        }

        public class Builder
        {
            readonly NStorageUpdateMessage m = new NStorageUpdateMessage();
            public Builder Update(string bucket, string collection, string record, string version, StoragePermissionRead read, StoragePermissionWrite write, List<StorageUpdate> ops)
            {
                m.updates.Add(new Update { Bucket = bucket, Collection = collection, Record = record, Version = version, Read = read, Write = write, Ops = ops });
                return this;
            }
            public NStorageUpdateMessage Build() { return m; }
        }

        public class StorageUpdateBuilder
        {
            readonly List<StorageUpdate> ops = new List<StorageUpdate>();
            public StorageUpdateBuilder Init(string path, string jsonValue) { ops.Add(new StorageUpdate { Op = "init", Path = path, Value = jsonValue }); return this; }
            public StorageUpdateBuilder Replace(string path, string jsonValue) { ops.Add(new StorageUpdate { Op = "replace", Path = path, Value = jsonValue }); return this; }
            public List<StorageUpdate> Build() { return ops; }
        }
    }

    // ---- runtime RPC ----
    public interface INRuntimeRpc
    {
        string Id { get; }
        string Payload { get; }
    }

    public class NRuntimeRpc : INRuntimeRpc
    {
        public string Id { get; internal set; }
        public string Payload { get; internal set; }
    }

    public class NRuntimeRpcMessage : NCollatedMessage<INRuntimeRpc>
    {
        string id, payload;
        internal override JObject Describe() { return new JObject { ["rpc"] = new JObject { ["id"] = id, ["payload"] = payload } }; }
        internal override INRuntimeRpc Apply(NakamaServer server, string userId) { return new NRuntimeRpc { Id = id, Payload = server.Rpc(userId, id, payload) }; }

        public class Builder
        {
            readonly NRuntimeRpcMessage m = new NRuntimeRpcMessage();
            public Builder(string id) { m.id = id; }
            public Builder Payload(string payload) { m.payload = payload; return this; }
            public NRuntimeRpcMessage Build() { return m; }
        }
    }
}
