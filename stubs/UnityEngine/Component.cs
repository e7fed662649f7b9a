// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components attached to a
// GameObject. MonoBehaviour's coroutines and Invoke are run by the stand-in's frame loop (EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) => owner = go;
        internal virtual void ResetForClone() { }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner?.name; set { if (owner != null) owner.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public bool CompareTag(string tag) => owner.CompareTag(tag);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, while Unity refuses to
            // destroy a Transform component and logs an error instead.
            if (this is Transform && owner != null && !owner.destroying) { owner.DestroyNow(); return; }
            base.DestroyNow();
            owner?.components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken, started, enabledCalled;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObject == null || !gameObject.activeInHierarchy || !awoken) return;
                if (value) { enabledCalled = true; EngineLoop.Message(this, "OnEnable"); }
                else { enabledCalled = false; EngineLoop.Message(this, "OnDisable"); }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;

        internal override void ResetForClone() { awoken = started = enabledCalled = false; }

        internal void OnActivated()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Track(this);
                EngineLoop.Message(this, "Awake");
                if (destroyed || !gameObject.activeInHierarchy) return;
            }
            if (enabledFlag && !enabledCalled) { enabledCalled = true; EngineLoop.Message(this, "OnEnable"); }
        }

        internal void OnDeactivated()
        {
            if (enabledCalled) { enabledCalled = false; EngineLoop.Message(this, "OnDisable"); }
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (enabledCalled) { enabledCalled = false; EngineLoop.Message(this, "OnDisable"); }
            if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            if (awoken) EngineLoop.Message(this, "OnDestroy");
            base.DestroyNow();
        }
    }

    public partial class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) EngineLoop.StopCoroutine(this, routine); }
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutine(this, methodName);
        public void StopAllCoroutines() => EngineLoop.StopAllCoroutines(this);

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
