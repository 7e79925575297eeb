// Stand-in for JsonFx's reader (Pathfinding.Serialization.JsonFx.JsonReader), handing on to Newtonsoft.Json: public fields and
// properties are filled by name, static ones included as JsonFx does, unknown names and null values are skipped, collections
// are built afresh. Untyped reads give Dictionary<string, object> for objects and object[] for arrays.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Pathfinding.Serialization.JsonFx
{
    public static class JsonReader
    {
        class WithStatics : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = base.GetSerializableMembers(objectType);
                foreach (var f in objectType.GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (!f.IsLiteral && !f.IsInitOnly) members.Add(f);
                foreach (var p in objectType.GetProperties(BindingFlags.Public | BindingFlags.Static))
                    if (p.CanWrite && p.GetIndexParameters().Length == 0) members.Add(p);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                bool isStatic = member is FieldInfo f ? f.IsStatic : member is PropertyInfo p && (p.GetSetMethod() ?? p.GetGetMethod()).IsStatic;
                if (isStatic)
                {
                    property.ValueProvider = new ReflectionValueProvider(member);
                    property.Writable = true;
                }
                return property;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new WithStatics(),
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
        };

        public static T Deserialize<T>(string value) { return JsonConvert.DeserializeObject<T>(value, settings); }

        public static object Deserialize(string value)
        {
            return value == null ? null : Facebook.MiniJSON.Json.Plain(Facebook.MiniJSON.Json.Read(value), true);
        }
    }
}
