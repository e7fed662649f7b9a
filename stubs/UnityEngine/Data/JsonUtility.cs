// Stand-in for UnityEngine.JsonUtility, handed on to Newtonsoft.Json with Unity's serializer rules:
// the fields only (public ones and [SerializeField] private ones; not static, readonly, const or
// [NonSerialized]), of types Unity serializes (primitives, enums, strings, Unity's value types,
// [Serializable] classes and structs, and arrays or List<T> of these); no properties, no
// dictionaries, no references to engine objects (Unity writes their instance ids). A null string,
// list or [Serializable] object is written as an empty one; reading replaces lists instead of
// adding to them and leaves date-like strings as they are.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var text = new StringWriter();
            using (var writer = new JsonTextWriter(text) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
                JsonSerializer.Create(settings).Serialize(writer, obj);
            return text.ToString();
        }

        public static T FromJson<T>(string json)
        {
            try { return JsonConvert.DeserializeObject<T>(json, settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && !IsEngineObjectBase(t); t = t.BaseType) chain.Insert(0, t);
                var members = new List<MemberInfo>();
                foreach (Type t in chain)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
                            && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                            members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.ValueProvider = new EmptyForNull(p.ValueProvider, p.PropertyType);
                return p;
            }

            // The engine's own object classes hold no serialized fields of the game's.
            static bool IsEngineObjectBase(Type t) => t.Assembly == typeof(Object).Assembly && typeof(Object).IsAssignableFrom(t);

            static bool IsSerializable(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
                if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
                if (t.IsValueType && t.Namespace == "UnityEngine") return true;
                return !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                    && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>));
            }

            static bool IsElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);
        }

        sealed class EmptyForNull : IValueProvider
        {
            readonly IValueProvider inner;
            readonly Type type;

            public EmptyForNull(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }

            public void SetValue(object target, object value) => inner.SetValue(target, value);

            public object GetValue(object target)
            {
                object v = inner.GetValue(target);
                if (v != null) return v;
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                return Activator.CreateInstance(type, true);
            }
        }
    }
}
