// Stand-in for UnityEngine.Object: the base of every engine object, with Unity's null rules
// (a destroyed object compares equal to null and is false in a condition), Instantiate, Destroy,
// DontDestroyOnLoad and FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int nextInstanceId = 1;
        readonly int instanceId = nextInstanceId++;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => instanceId;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => instanceId;
        public override string ToString() => $"{name} ({GetType().Name})";

        // Instantiate: a copy of the object; for a GameObject or a component, of its whole hierarchy.
        public static T Instantiate<T>(T original) where T : Object => (T)CloneObject(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)CloneObject(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)CloneObject(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)CloneObject(original, parent, false, position, rotation);
        public static Object Instantiate(Object original) => CloneObject(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => CloneObject(original, parent, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => CloneObject(original, null, false, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            CloneObject(original, parent, false, position, rotation);

        static Object CloneObject(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.GiveNewId();
                copy.name = original.name + "(Clone)";
                CopyCollections(copy, new Dictionary<Object, Object>());
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = sourceGo.CloneHierarchy(map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component c) RemapFields(c, map);
            Transform t = clone.transform;
            if (position.HasValue)
            {
                t.SetParent(parent, false);
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else
            {
                t.SetParent(parent, worldPositionStays);
            }
            clone.Activate();
            return map[original];
        }

        void GiveNewId() => typeof(Object).GetField(nameof(instanceId), BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, nextInstanceId++);

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.GiveNewId();
            return copy;
        }

        // Fields of a copied component that point into the copied hierarchy are pointed at the copies,
        // and lists and arrays are copied, as Unity's serialization does.
        static void RemapFields(Object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(target);
                    if (v is Object o) { if (map.TryGetValue(o, out Object m)) f.SetValue(target, m); }
                    else if (v is Array arr && !(v is string))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(target, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(target, copy);
                    }
                }
            }
        }

        static void CopyCollections(Object target, Dictionary<Object, Object> map) => RemapFields(target, map);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object =>
            (T)EngineLoop.FindObjects(typeof(T), includeInactive).FirstOrDefault();
        public static Object FindObjectOfType(Type type) => EngineLoop.FindObjects(type, false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            EngineLoop.FindObjects(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) => EngineLoop.FindObjects(type, false).ToArray();
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
