// Stand-in for Unity's Resources and JsonUtility (this project's engine stand-in; see README).
// Assets are objects the host registers by path, or ScriptableObjects read from
// <EngineHost.ResourcesFolder>/<path>.json, in which a field holding an Object is written as that
// object's Resources path; enums may be names or numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        // A component type asked for a registered GameObject gives that object's component.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (registered.TryGetValue(path, out asset) || loaded.TryGetValue(path, out asset))
            {
                return systemTypeInstance.IsInstanceOfType(asset) ? asset
                    : asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance) ? ((GameObject)asset).GetComponent(systemTypeInstance) : null;
            }
            string file = Path.Combine(EngineHost.ResourcesFolder ?? "", path + ".json");
            // Only ScriptableObject types are read from disk, so Load(path) with the default
            // Object type never reads a file; Unity's Resources.Load also loads prefabs, textures
            // and other assets.
            if (!typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract || !File.Exists(file))
            {
                return null;
            }
            ScriptableObject so = ScriptableObject.CreateInstance(systemTypeInstance);
            so.name = Path.GetFileName(path);
            loaded[path] = so;
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
            return so;
        }
    }

    public static class JsonUtility
    {
        // Unity's field rules (public or [SerializeField] fields, no properties); Object fields
        // are Resources paths.
        class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type) => Cloner.SerializedFields(type).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                Type t = p.PropertyType, item = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
                p.Readable = p.Writable = true;
                p.Converter = typeof(Object).IsAssignableFrom(t) ? paths : null;
                p.ItemConverter = item != null && typeof(Object).IsAssignableFrom(item) ? paths : null;
                return p;
            }
        }

        class PathConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                string path = reader.Value as string;
                if (reader.TokenType == JsonToken.StartObject || reader.TokenType == JsonToken.StartArray)
                {
                    reader.Skip();
                }
                Object asset = string.IsNullOrEmpty(path) ? null : Resources.Load(path, objectType);
                if (asset == null && !string.IsNullOrEmpty(path))
                {
                    Debug.LogWarning("Resources: no " + objectType.Name + " at '" + path + "'");
                }
                return asset;
            }

            // Written by name.
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Unity's JsonUtility writes such a reference as an instance id, not a name.
                writer.WriteValue(value == null ? null : ((Object)value).name);
            }
        }

        static readonly PathConverter paths = new PathConverter();
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }
}
