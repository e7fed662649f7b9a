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
        int instanceId = nextInstanceId++;
        string objectName = "";
        internal bool destroyed;

        /// <summary>
        /// The name is returned even after the object is destroyed. In Unity, reading it from a
        /// destroyed object throws a MissingReferenceException.
        /// </summary>
        public virtual string name { get => objectName; set => objectName = value; }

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
        /// <summary>
        /// Only the short type name is used, so a GameObject named Cube prints as "Cube
        /// (GameObject)". Unity prints the full type name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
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
            var map = new Dictionary<Object, Object>();
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                Cloner.CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject so) EngineLoop.RegisterAsset(so);
                return copy;
            }
            GameObject clone = sourceGo.CloneHierarchy(map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) Cloner.CopyFields(c, pair.Value, map);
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

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = nextInstanceId++;
            copy.destroyed = false;
            return copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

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
}
