// Stand-in for SimpleJSON (JSON.Parse and JSONNode), handing on to Newtonsoft.Json. A missing key reads as an empty node:
// its text is "" and its number 0.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken token;

        public JSONNode(JToken token) { this.token = token; }

        public JSONNode this[string key]
        {
            get
            {
                var obj = token as JObject;
                return new JSONNode(obj != null ? obj[key] : null);
            }
        }

        public int AsInt
        {
            get
            {
                if (token == null || token.Type == JTokenType.Null) return 0;
                double d;
                return double.TryParse(token.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        public override string ToString() { return token == null ? "" : token.ToString(Formatting.None); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return new JSONNode(string.IsNullOrEmpty(aJSON) ? null : JToken.ReadFrom(new JsonTextReader(new System.IO.StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })); }
    }
}
