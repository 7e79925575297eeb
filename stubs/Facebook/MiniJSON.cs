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
            try { return Plain(Read(json)); }
            catch (Newtonsoft.Json.JsonException) { return null; }
        }

        public static string Serialize(object obj) { return Newtonsoft.Json.JsonConvert.SerializeObject(obj); }

        // Dates are left as text. JsonFx's untyped reader reads through these too.
        internal static JToken Read(string json)
        {
            return JToken.ReadFrom(new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = Newtonsoft.Json.DateParseHandling.None });
        }

        // Arrays come out as List<object>, or as object[] with arraysAsArrays (JsonFx's form).
        internal static object Plain(JToken t, bool arraysAsArrays = false)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in ((JObject)t).Properties()) d[p.Name] = Plain(p.Value, arraysAsArrays);
                    return d;
                case JTokenType.Array:
                    var l = new List<object>();
                    foreach (var x in t) l.Add(Plain(x, arraysAsArrays));
                    return arraysAsArrays ? l.ToArray() : (object)l;
                case JTokenType.Null: return null;
                default: return ((JValue)t).Value;
            }
        }
    }
}
