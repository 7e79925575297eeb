// Stand-in for the JSONObject library: a mutable JSON tree (objects keep their keys in order, arrays their items), read and
// written through Newtonsoft.Json. A field holds the very object that was added, so later changes to it show in the parent.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public double n;
    public bool b;

    public JSONObject() { }
    public JSONObject(Type t) { type = t; }
    public JSONObject(string str) : this(str, -2, false, false) { }
    /// <summary>
    /// maxDepth, storeExcessLevels and strict are ignored here, and the whole text is parsed to any
    /// depth by Newtonsoft.Json, whereas the real library can stop at a given depth.
    /// </summary>
    public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
    {
        if (!string.IsNullOrEmpty(str)) Fill(this, Parse(str));
    }

    static JToken Parse(string s)
    {
        var reader = new JsonTextReader(new System.IO.StringReader(s)) { DateParseHandling = DateParseHandling.None };
        return JToken.ReadFrom(reader);
    }

    static JSONObject StringValue(string s) { return new JSONObject(Type.STRING) { str = s }; }
    static JSONObject NumberValue(double d) { return new JSONObject(Type.NUMBER) { n = d }; }
    static JSONObject BoolValue(bool v) { return new JSONObject(Type.BOOL) { b = v }; }

    static void Fill(JSONObject o, JToken t)
    {
        switch (t.Type)
        {
            case JTokenType.Object:
                o.type = Type.OBJECT;
                foreach (var p in ((JObject)t).Properties()) { var c = new JSONObject(); Fill(c, p.Value); o.keys.Add(p.Name); o.list.Add(c); }
                break;
            case JTokenType.Array:
                o.type = Type.ARRAY;
                foreach (var x in t) { var c = new JSONObject(); Fill(c, x); o.list.Add(c); }
                break;
            case JTokenType.Integer:
            case JTokenType.Float: o.type = Type.NUMBER; o.n = t.Value<double>(); break;
            case JTokenType.Boolean: o.type = Type.BOOL; o.b = t.Value<bool>(); break;
            case JTokenType.Null:
            case JTokenType.Undefined: o.type = Type.NULL; break;
            default: o.type = Type.STRING; o.str = t.ToString(); break;
        }
    }

    public void Add(JSONObject obj)
    {
        if (type == Type.NULL) type = Type.ARRAY;
        list.Add(obj);
    }
    public void Add(string val) { Add(StringValue(val)); }
    public void Add(int val) { Add(NumberValue(val)); }
    public void Add(long val) { Add(NumberValue(val)); }
    public void Add(float val) { Add(NumberValue(val)); }
    public void Add(bool val) { Add(BoolValue(val)); }

    public void AddField(string name, JSONObject obj)
    {
        if (type == Type.NULL) type = Type.OBJECT;
        keys.Add(name);
        list.Add(obj);
    }
    public void AddField(string name, string val) { AddField(name, StringValue(val)); }
    public void AddField(string name, int val) { AddField(name, NumberValue(val)); }
    public void AddField(string name, long val) { AddField(name, NumberValue(val)); }
    public void AddField(string name, float val) { AddField(name, NumberValue(val)); }
    public void AddField(string name, bool val) { AddField(name, BoolValue(val)); }

    public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }

    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT) return null;
        int i = keys.IndexOf(name);
        return i >= 0 ? list[i] : null;
    }

    public void RemoveField(string name)
    {
        int i = keys.IndexOf(name);
        if (i < 0) return;
        keys.RemoveAt(i);
        list.RemoveAt(i);
    }

    public JSONObject this[string name] { get { return GetField(name); } }
    public JSONObject this[int index] { get { return index >= 0 && index < list.Count ? list[index] : null; } }

    // The value of a BOOL node (false for any other kind).
    public static explicit operator bool(JSONObject o) { return o != null && o.type == Type.BOOL && o.b; }

    JToken ToToken()
    {
        switch (type)
        {
            case Type.OBJECT:
                var jo = new JObject();
                for (int i = 0; i < keys.Count; i++) jo[keys[i]] = list[i] != null ? list[i].ToToken() : JValue.CreateNull();
                return jo;
            case Type.ARRAY:
                var ja = new JArray();
                foreach (var c in list) ja.Add(c != null ? c.ToToken() : JValue.CreateNull());
                return ja;
            case Type.STRING: return new JValue(str);
            case Type.NUMBER: return n == System.Math.Floor(n) && System.Math.Abs(n) < 1e15 ? new JValue((long)n) : new JValue(n);
            case Type.BOOL: return new JValue(b);
            default: return JValue.CreateNull();
        }
    }

    public override string ToString() { return ToToken().ToString(Formatting.None); }
}
