// The host's typed commands: frames N, call Type.Method [arg …], set Type.path value, show Type.path, scene Name, quit.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Each Run call splits one typed line into words, dispatches on the first word and writes
    /// every reply or error to the writer given at construction. Paths such as Type[n].member[i]
    /// are handled by reflection: Resolve reads values, ResolveOwner finds the object a call or set
    /// acts on, Convert turns typed words into values and Describe turns results back into text.
    /// </summary>
    public class Commands
    {
        readonly TextWriter output;
        public Commands(TextWriter output) { this.output = output; }

        // Runs one command line; false when the session ends.
        public bool Run(string line)
        {
            string[] words = Split(line);
            // A blank line, or one whose first word starts with #, does nothing and keeps the
            // session open.
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            try
            {
                // A missing word, such as scene with no name, throws inside this try and becomes
                // an error line instead of ending the session. frames with no count runs one
                // frame; call is handed to Engine.OnLoop as a delegate rather than run here.
                switch (words[0])
                {
                    case "quit": return false;
                    case "frames": Engine.RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
                    case "scene": Engine.LoadScene(words[1]); break;
                    case "call": Engine.OnLoop(() => Call(words[1], words.Skip(2).ToArray())); break;
                    // The remaining words are rejoined with single spaces, so set Player.title x
                    // y stores the text x y.
                    case "set": Set(words[1], string.Join(" ", words.Skip(2))); break;
                    case "show": output.WriteLine(words[1] + " = " + Describe(Resolve(words[1]))); break;
                    default: output.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps a method's exception in TargetInvocationException;
                // unwrapping reports the method's own exception type and message.
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Splits on whitespace outside double quotes and drops the quote characters. The any flag
        /// lets an empty quote pair become an empty word: call A.B "x y" "" gives call, A.B, x y
        /// and an empty string. An unclosed quote runs to the end of the line.
        /// </summary>
        static string[] Split(string line)
        {
            var words = new System.Collections.Generic.List<string>();
            var current = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(current.ToString()); current.Clear(); any = false; }
                else { current.Append(c); any = true; }
            }
            if (any) words.Add(current.ToString());
            return words.ToArray();
        }

        // The game's types and the engine's; the other stand-ins (billing, ads …) are not the player's to call.
        public static Type FindType(string name)
        {
            // Searches the host's assembly, MyDebug's assembly and, from the engine's assembly,
            // only UnityEngine namespaces and TMPro. An exact full name wins over a short name;
            // among equal short names the first in this order wins. Resolve catches the
            // ArgumentException to retry with a two-part name.
            var types = typeof(Scenes).Assembly.GetTypes().Concat(typeof(MyDebug).Assembly.GetTypes())
                .Concat(typeof(GameObject).Assembly.GetTypes().Where(t => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro")));
            return types.FirstOrDefault(x => x.FullName == name) ?? types.FirstOrDefault(x => x.Name == name) ?? throw new ArgumentException("no type " + name);
        }

        // The live component of that type (the nth of them, Type[n]), active ones first; null for a static class.
        public static object Target(Type type, int nth = 0)
        {
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            // FindObjectsOfType gives the active components and Engine.AllComponents adds the
            // rest; Distinct keeps each once, so with two active and one inactive component
            // Type[2] is the inactive one. An index past the end throws.
            var all = UnityEngine.Object.FindObjectsOfType(type).Concat(Engine.AllComponents(type)).Distinct().ToArray();
            return all.ElementAtOrDefault(nth) ?? throw new InvalidOperationException("no live " + type.Name);
        }

        void Call(string path, string[] args)
        {
            // The text after the last dot names the method: Player.stats.Reset calls Reset on
            // Player.stats, and Player.Reset calls it on the live Player component.
            int dot = path.LastIndexOf('.');
            object owner; Type type;
            ResolveOwner(path.Substring(0, dot), out owner, out type);
            string name = path.Substring(dot + 1);
            // An overload qualifies when the words cover its required parameters without exceeding
            // its total; the fewest parameters wins, so with one argument Foo(int) beats Foo(int,
            // bool = false).
            var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
                .OrderBy(m => m.GetParameters().Length).FirstOrDefault()
                ?? throw new ArgumentException("no method " + path + " taking " + args.Length + " arguments");
            var ps = method.GetParameters();
            // Words convert by position; parameters past the last word take their declared
            // defaults.
            object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            object result = method.Invoke(method.IsStatic ? null : owner, values);
            // An IEnumerator returned on a MonoBehaviour is started as a coroutine on that
            // component instead of being printed; other non-void results are echoed.
            if (result is IEnumerator routine && owner is MonoBehaviour mb) mb.StartCoroutine(routine);
            else if (method.ReturnType != typeof(void)) output.WriteLine(path + " -> " + Describe(result));
        }

        void Set(string path, string value)
        {
            int dot = path.LastIndexOf('.');
            object owner; Type type;
            ResolveOwner(path.Substring(0, dot), out owner, out type);
            string name = path.Substring(dot + 1);
            // Only the first public member with this name is used, and only fields and properties
            // are written; static ones are set without an instance.
            var member = type.GetMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault()
                ?? throw new ArgumentException("no member " + path);
            if (member is FieldInfo f) f.SetValue(f.IsStatic ? null : owner, Convert(value, f.FieldType));
            else if (member is PropertyInfo p) p.SetValue(p.GetMethod.IsStatic ? null : owner, Convert(value, p.PropertyType));
            // The echo reads the member back through Resolve, so it shows what was actually
            // stored, including any change a property setter makes.
            output.WriteLine(path + " = " + Describe(Resolve(path)));
        }

        void ResolveOwner(string path, out object owner, out Type type)
        {
            // A bare name is a type, acted on through its first live component, or through a null
            // owner for non-components. A longer path is resolved as a value whose runtime type
            // supplies the members.
            if (!path.Contains('.') && !path.Contains('['))
            {
                type = FindType(path);
                owner = Target(type);
                return;
            }
            owner = Resolve(path);
            type = owner?.GetType() ?? throw new NullReferenceException(path + " is null");
        }

        // Type.member.member[index]… from the live component (or the static members of the type).
        public static object Resolve(string path)
        {
            string[] parts = path.Split('.');
            int start = 1, nth = 0;
            // A trailing [n] on the type picks the nth live component: Ball[1].speed reads speed
            // from the second Ball.
            if (parts[0].EndsWith("]")) { nth = int.Parse(parts[0].Substring(parts[0].IndexOf('[') + 1).TrimEnd(']')); parts[0] = parts[0].Substring(0, parts[0].IndexOf('[')); }
            Type type;
            try { type = FindType(parts[0]); }
            catch (ArgumentException) { type = FindType(parts[0] + "." + parts[1]); start = 2; }
            object current = parts.Length == start ? Target(type, nth) : null;
            Type currentType = type;
            bool first = true;
            for (int i = start; i < parts.Length; i++)
            {
                string part = parts[i];
                int? index = null;
                int b = part.IndexOf('[');
                if (b >= 0) { index = int.Parse(part.Substring(b + 1, part.Length - b - 2)); part = part.Substring(0, b); }
                var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
                MemberInfo member = currentType.GetMember(part, flags).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo)
                    ?? throw new ArgumentException("no member " + part + " in " + currentType.Name);
                bool isStatic = member is FieldInfo fi ? fi.IsStatic : ((PropertyInfo)member).GetMethod.IsStatic;
                // The component is looked up only when the first member is an instance one, so
                // static members resolve even with no live component.
                if (first && !isStatic) current = Target(type, nth);
                first = false;
                if (!isStatic && current == null) throw new NullReferenceException(parts[i - 1] + " is null");
                current = member is FieldInfo f ? f.GetValue(isStatic ? null : current) : ((PropertyInfo)member).GetValue(isStatic ? null : current);
                // The index applies to the value just read, which must implement IList:
                // Team.players[2].name reads the third element's name.
                if (index.HasValue) current = ((IList)current)[index.Value];
                // Later members are looked up on the runtime type; after a null value the type
                // becomes object, so the next member is not found.
                currentType = current?.GetType() ?? typeof(object);
            }
            return current;
        }

        static object Convert(string text, Type type)
        {
            // Checks run in order: strings pass through, enum names match ignoring case, and
            // numbers parse with the invariant culture, so 1.5 reads the same on every machine.
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            // An engine object is given by type name and becomes that type's first live component,
            // or null for the word null; any other type is read as JSON.
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return text == "null" ? null : Target(FindType(text));
            return JsonConvert.DeserializeObject(text, type);
        }

        public static string Describe(object value)
        {
            if (value == null) return "null";
            // Engine objects compare false once destroyed, so a destroyed reference still held
            // prints null.
            if (value is UnityEngine.Object o) return o ? o.name + " (" + o.GetType().Name + ")" : "null";
            // Strings come before the IEnumerable case, which would otherwise print them as
            // character lists.
            if (value is string s) return s;
            if (value.GetType().IsPrimitive || value is Enum || value is decimal) return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            // Lists print element by element through Describe, e.g. [1, 2, null]; dictionaries go
            // to JSON so their keys appear.
            if (value is IEnumerable e && !(value is IDictionary))
                return "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]";
            // Reference loops are skipped and serialization errors are marked handled, so a
            // failing member is left out instead of aborting the output.
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = { new EngineObjectName() },
                Error = (sender, args) => args.ErrorContext.Handled = true,
                MaxDepth = 4,
            });
        }

        /// <summary>
        /// Only used for writing: an engine object inside JSON becomes its name, or null when null
        /// or destroyed; reading always yields null.
        /// </summary>
        class EngineObjectName : JsonConverter
        {
            public override bool CanConvert(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t); }
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) { w.WriteValue(v is UnityEngine.Object o && o ? o.name : null); }
            public override object ReadJson(JsonReader r, Type t, object e, JsonSerializer s) { return null; }
        }
    }
}
