// Part of the Unity stand-in: the copy that Instantiate makes. As Unity's serialization does, a copy
// of one of the game's components or assets gets the serialized fields (public or [SerializeField],
// not [NonSerialized], of a type Unity serializes), with lists, arrays and [Serializable] classes
// copied and references into the copied hierarchy pointed at the copies; its other fields keep their
// initial values. A stand-in component (an engine type) keeps all its state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform) };

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && !coreTypes.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map, depth, engineType));
                }
            }
        }

        // As Unity's serializer leaves them: a serialized field of a [Serializable] class, a list or an
        // array is never null, nor is a string.
        internal static void InitSerialized(object obj, int depth = 0)
        {
            for (Type t = obj.GetType(); t != null && !coreTypes.Contains(t) && t != typeof(object) && t.Assembly != engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(ft)) continue;
                    if (f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(ft) || ft.IsValueType) continue;
                    if (ft == typeof(string)) f.SetValue(obj, "");
                    else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (depth < 7 && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        object value = Activator.CreateInstance(ft, true);
                        if (!IsCollection(ft)) InitSerialized(value, depth + 1);
                        f.SetValue(obj, value);
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !IsCollection(t.GetElementType()) && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return !IsCollection(t.GetGenericArguments()[0]) && Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == engine && t.IsValueType) return true;
            return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsCollection(Type t) => t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

        static object Copy(object v, Dictionary<Object, Object> map, int depth, bool engineType)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Delegate _: return null;
                case Array a:
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1, engineType), i);
                    return copy;
                }
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) copy.Add(Copy(e, map, depth + 1, engineType));
                    return copy;
                }
                case IDictionary dict:
                {
                    var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) copy[e.Key] = Copy(e.Value, map, depth + 1, engineType);
                    return copy;
                }
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || depth > 7) return v;
            if (t.IsValueType && t.Assembly == engine) return v;
            // The nested object is made by MemberwiseClone, so its fields that are not serialized
            // keep the source's values, while Unity's copy does not carry over the fields it does
            // not serialize.
            object clone = memberwiseClone.Invoke(v, null);
            CopyFields(v, clone, map, depth + 1);
            return clone;
        }
    }
}
