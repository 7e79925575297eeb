// Stand-in for Nakama.TinyJson, the JSON helper of the Nakama client: ToJson and FromJson hand on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Nakama.TinyJson
{
    public static class JsonWriter
    {
        public static string ToJson(this object item) { return JsonConvert.SerializeObject(item); }
    }

    public static class JsonParser
    {
        public static T FromJson<T>(this string json) { return JsonConvert.DeserializeObject<T>(json); }
    }
}
