// Stand-in for Facebook.MiniJSON (the SDK's small JSON reader), handing on to Newtonsoft.Json: objects read as
// Dictionary<string, object>, arrays as List<object>, numbers as long or double.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try { return Plain(JToken.ReadFrom(new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = Newtonsoft.Json.DateParseHandling.None })); }
            catch (Newtonsoft.Json.JsonException) { return null; }
        }

        public static string Serialize(object obj) { return Newtonsoft.Json.JsonConvert.SerializeObject(obj); }

        static object Plain(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in ((JObject)t).Properties()) d[p.Name] = Plain(p.Value);
                    return d;
                case JTokenType.Array:
                    var l = new List<object>();
                    foreach (var x in t) l.Add(Plain(x));
                    return l;
                case JTokenType.Null: return null;
                default: return ((JValue)t).Value;
            }
        }
    }
}
