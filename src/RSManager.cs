/*
 * Saves an object graph as JSON through Newtonsoft, one file per key, and reads it back either as
 * a new object or into an existing one. The contract resolver decides which fields of each class
 * are written and names them by declaring class, and the converter handles marked components by
 * writing their game object's name and finding the live one on load. Both share the serializer's
 * reference resolver, so "$id" and "$ref" numbering runs across plain objects and components
 * alike.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// The saved-match store: an object graph (the match and all it holds) kept under a key, one file
/// per key in the data folder. A class marked [RuntimeSerializable] keeps the variables its marker
/// names (public, non-public or both, a MonoBehaviour's too); other classes keep their public
/// fields; [NonRuntimeSerializedField] fields and plain engine objects (sprites, game objects …)
/// are left out. Shared objects stay shared after a load.
/// </summary>
public static class RSManager
{
    static string folder
    {
        // Recomputed on each use; nothing is cached.
        get { return Path.Combine(Application.persistentDataPath, "RSManager"); }
    }

    static string pathOf(string key)
    {
        // Each character not allowed in a file name becomes '_', so "a/b" and "a_b" both map to
        // "a_b.rs".
        foreach (char c in Path.GetInvalidFileNameChars())
            key = key.Replace(c, '_');
        return Path.Combine(folder, key + ".rs");
    }

    public static bool ContainsKey(string key)
    {
        // A null or empty key is never present, and the disk is not checked for it.
        return !string.IsNullOrEmpty(key) && File.Exists(pathOf(key));
    }

    public static void Remove(string key)
    {
        // Removing a key with no file does nothing.
        if (ContainsKey(key))
            File.Delete(pathOf(key));
    }

    public static void Serialize<T>(T obj, string key)
    {
        // CreateDirectory does nothing when the folder exists; the file is then overwritten whole.
        Directory.CreateDirectory(folder);
        // Passing typeof(T) makes T the declared root type, so with Auto type names a subtype root
        // still gets its "$type".
        File.WriteAllText(pathOf(key), JsonConvert.SerializeObject(obj, typeof(T), settings));
    }

    /// <summary>
    /// Reads the object saved under key; given a target, the saved values are written into it (a
    /// live component keeps its place in the scene).
    /// </summary>
    public static T Deserialize<T>(string key, T target = null) where T : class
    {
        // A missing key returns null and leaves target untouched.
        if (!ContainsKey(key))
            return null;
        string json = File.ReadAllText(pathOf(key));
        if (target == null)
            return JsonConvert.DeserializeObject<T>(json, settings);
        // The root object is kept, but with Replace creation handling its nested objects and
        // collections are swapped for new ones rather than merged.
        JsonConvert.PopulateObject(json, target, settings);
        return target;
    }

    /// <summary>
    /// Preserved references write each object once with "$id" and later as "$ref", which keeps
    /// shared objects shared and lets loops end instead of throwing; Auto type names add "$type"
    /// only where a value's type differs from its field's declared type.
    /// </summary>
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new RuntimeSerializationResolver(),
        Converters = { new SceneObjectConverter() },
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        TypeNameHandling = TypeNameHandling.Auto,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        Error = (s, e) =>
        {
            MyDebug._savemodeLog("RSManager skipped " + e.ErrorContext.Path + ": " + e.ErrorContext.Error.Message);
            // Marking the error handled skips the failing member and goes on, so a save or load
            // can finish with parts missing and only this log line to show for it.
            e.ErrorContext.Handled = true;
        },
    };

    static bool isEngineObject(Type t)
    {
        return typeof(UnityEngine.Object).IsAssignableFrom(t);
    }

    static bool isMarked(Type t)
    {
        // Inherited markers count here, so a subclass of a marked class is marked too.
        return t.IsDefined(typeof(RuntimeSerializableAttribute), true);
    }

    /// <summary>
    /// A component marked for saving (a player, an over manager) is written with its object's name
    /// and read back into the scene's live component of that name, so that the scene's objects take
    /// up the saved match; one of no such name is made anew.
    /// </summary>
    class SceneObjectConverter : JsonConverter
    {
        public override bool CanConvert(Type t)
        {
            return isEngineObject(t) && isMarked(t);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            IReferenceResolver refs = serializer.ReferenceResolver;
            // This check must come before GetReference, which assigns an id on first call and
            // would make every object look seen.
            bool seen = refs.IsReferenced(serializer, value);
            writer.WriteStartObject();
            writer.WritePropertyName(seen ? "$ref" : "$id");
            writer.WriteValue(refs.GetReference(serializer, value));
            if (!seen)
            {
                GameObject go = ((Component)value).gameObject;
                writer.WritePropertyName("$scene");
                writer.WriteValue(go != null ? go.name : null);
                // Fields come from the same resolver as plain classes, so a component writes the
                // same names and set of fields.
                foreach (JsonProperty p in ((JsonObjectContract)serializer.ContractResolver.ResolveContract(value.GetType())).Properties)
                {
                    writer.WritePropertyName(p.PropertyName);
                    serializer.Serialize(writer, p.ValueProvider.GetValue(value), p.PropertyType);
                }
            }
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Reading expects the order the writer uses: "$ref", or "$id" then "$scene" then
            // fields; a field read before a target exists is skipped.
            if (reader.TokenType == JsonToken.Null)
                return null;
            JsonObjectContract contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(objectType);
            object target = null;
            string id = null;
            while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
            {
                string name = (string)reader.Value;
                reader.Read();
                if (name == "$ref")
                    target = serializer.ReferenceResolver.ResolveReference(serializer, (string)reader.Value);
                else if (name == "$id")
                    id = (string)reader.Value;
                else if (name == "$scene")
                {
                    string objectName = (string)reader.Value;
                    // Takes the first loaded active object of the type whose game object has the
                    // saved name; a null name never matches.
                    target = UnityEngine.Object.FindObjectsOfType(objectType).FirstOrDefault(o => objectName != null && ((Component)o).gameObject.name == objectName);
                    if (target == null)
                        target = contract.DefaultCreator();
                    // The id read before "$scene" registers this object, so later "$ref" entries
                    // resolve to it.
                    serializer.ReferenceResolver.AddReference(serializer, id, target);
                }
                else
                {
                    JsonProperty p = contract.Properties.GetClosestMatchProperty(name);
                    if (p == null || target == null)
                        reader.Skip();
                    else
                        p.ValueProvider.SetValue(target, serializer.Deserialize(reader, p.PropertyType));
                }
            }
            return target;
        }
    }

    class RuntimeSerializationResolver : DefaultContractResolver
    {

        // A field holding engine objects is kept only when those objects are marked for saving.
        static bool keeps(Type t)
        {
            // Delegates and pointers are never kept; an array follows its element type, and a
            // generic collection needs every type argument kept, so List of Sprite is dropped
            // while a non-generic collection is kept.
            if (typeof(Delegate).IsAssignableFrom(t) || t == typeof(IntPtr))
                return false;
            if (t.IsArray)
                return keeps(t.GetElementType());
            if (t.IsGenericType && typeof(IEnumerable).IsAssignableFrom(t))
                return t.GetGenericArguments().All(keeps);
            return !isEngineObject(t) || isMarked(t);
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> list = new List<MemberInfo>();
            // Walks from the type up its base chain, derived fields first, stopping at the first
            // engine class such as MonoBehaviour so engine internals are never saved.
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                if (isEngineObject(t) && t.Assembly == typeof(UnityEngine.Object).Assembly)
                    break;
                // Read without inheritance, so each class level follows only its own marker, and
                // an unmarked base uses the public-or-SerializeField rule.
                RuntimeSerializableAttribute mark = (RuntimeSerializableAttribute)Attribute.GetCustomAttribute(t, typeof(RuntimeSerializableAttribute), false);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsDefined(typeof(NonRuntimeSerializedFieldAttribute), true) || !keeps(f.FieldType))
                        continue;
                    bool wanted = mark != null
                        ? (f.IsPublic ? mark.SerializeAllPublicVariables : mark.SerializeAllNonPublicVariables)
                        : (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
                    // An auto-property's backing field follows its property's visibility.
                    if (f.IsDefined(typeof(CompilerGeneratedAttribute), false) && mark == null)
                        wanted = false;
                    if (wanted)
                        list.Add(f);
                }
            }
            return list;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty p = base.CreateProperty(member, memberSerialization);
            // Forced readable and writable so private and readonly fields are read and set too.
            p.Readable = true;
            p.Writable = true;
            // Prefixing the declaring class, as in "Innings.overManager", keeps a base and derived
            // field of one name apart; renaming either part leaves old saves' values unmatched.
            p.PropertyName = ((FieldInfo)member).DeclaringType.Name + "." + member.Name;
            return p;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract c = base.CreateObjectContract(objectType);
            // Value types, abstract types and interfaces keep the default creation.
            if (!objectType.IsValueType && !objectType.IsAbstract && !objectType.IsInterface)
            {
                // Engine types are built through any constructor, public or not; classes without a
                // parameterless constructor are made uninitialized, with no constructor or field
                // initializers run.
                if (isEngineObject(objectType))
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                else if (objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                    c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                // Clearing this lets the creator run under default constructor handling, even when
                // it calls a non-public constructor.
                c.DefaultCreatorNonPublic = false;
            }
            return c;
        }
    }
}
