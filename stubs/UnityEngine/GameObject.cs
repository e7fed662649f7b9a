// Stand-in for UnityEngine.GameObject: an object holding components and a Transform, with its
// active state in the hierarchy, tag and layer. The stand-in's frame loop (EngineLoop) calls the
// components' messages as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfFlag = true;
        internal bool keptOnLoad, destroying, isAsset;
        internal Scene sceneOf;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneOf = SceneManager.GetActiveScene();
            AddComponentInternal(typeof(Transform));
            EngineLoop.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        // A copy made by Instantiate: not active until its hierarchy is complete.
        GameObject(GameObject source, bool clone)
        {
            name = source.name;
            tag = source.tag;
            layer = source.layer;
            activeSelfFlag = source.activeSelfFlag;
            sceneOf = SceneManager.GetActiveScene();
        }

        Transform ownTransform;
        public Transform transform => ownTransform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when the tag being set is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Scene scene => transform.parent != null ? transform.root.gameObject.scene : (keptOnLoad ? SceneManager.DontDestroyOnLoadScene : sceneOf);

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.root.gameObject.isAsset;

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (!wasActive && nowActive) Activate();
            else if (wasActive && !nowActive) Deactivate();
        }

        // Runs Awake (once) and OnEnable on the components of this active hierarchy.
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.OnActivated();
            foreach (Transform child in transform.Children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (Transform child in transform.Children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !b.destroyed) b.OnDeactivated();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentInternal(componentType);
            if (c is Behaviour b && activeInHierarchy) b.OnActivated();
            return c;
        }

        Component AddComponentInternal(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.InitSerialized(c);
            c.Attach(this);
            if (ReplaceTransform(c)) return c;
            components.Add(c);
            if (c is Transform t && ownTransform == null) ownTransform = t;
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.Children) Collect(child.gameObject, includeInactive, found);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive GameObjects are searched too. Unity's GetComponentInParent without
            // includeInactive returns components only from active GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        // Calls the named method on every component that has one, as Unity's messages do.
        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) EngineLoop.InvokeMessage(mb, methodName, value);
        }

        /// <summary>
        /// Only whole names are compared, so a name containing '/' never matches here. Unity's
        /// GameObject.Find treats such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            EngineLoop.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(this, true);
            map[this] = copy;
            foreach (Component c in components)
            {
                if (c.destroyed) continue;
                Component cc;
                if (c is Transform)
                {
                    cc = (Component)c.CloneShallow();
                    cc.ResetForClone();
                }
                else
                {
                    cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    Cloner.InitSerialized(cc);
                    if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
                }
                cc.Attach(copy);
                copy.components.Add(cc);
                if (cc is Transform t && copy.ownTransform == null) copy.ownTransform = t;
                map[c] = cc;
            }
            foreach (Transform child in transform.Children)
            {
                GameObject childCopy = child.gameObject.CloneHierarchy(map);
                childCopy.transform.SetParentRaw(copy.transform);
            }
            EngineLoop.Register(copy);
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed || destroying) return;
            if (activeInHierarchy) Deactivate();
            destroying = true;
            foreach (Transform child in transform.Children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) c.DestroyNow();
            transform.SetParentRaw(null);
            base.DestroyNow();
            EngineLoop.Unregister(this);
        }
    }
}
