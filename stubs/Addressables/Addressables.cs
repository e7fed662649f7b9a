// Stand-in for the Addressables package: AssetReference, Addressables (LoadAssetAsync,
// InstantiateAsync, ReleaseInstance) and AsyncOperationHandle<T>. The assets are the ones a run
// puts under a key with Addressables.Add; an operation completes on the next frame of the loop,
// when its Completed callbacks run.
using System;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference
    {
        [SerializeField] string m_AssetGUID;

        public AssetReference(string guid) { m_AssetGUID = guid; }

        public object RuntimeKey => m_AssetGUID;

        public AsyncOperationHandle<GameObject> InstantiateAsync(Vector3 position, Quaternion rotation) =>
            Addressables.Start<GameObject>(RuntimeKey, asset => Addressables.Track(Object.Instantiate((GameObject)asset, position, rotation)));
    }

    public static class Addressables
    {
        static readonly Dictionary<object, Object> assets = new Dictionary<object, Object>();
        static readonly HashSet<GameObject> instances = new HashSet<GameObject>();

        /// <summary>Puts an asset under a key (an AssetReference's GUID), as the project's Addressables groups would.</summary>
        public static void Add(object key, Object asset) => assets[key] = asset;
        internal static void Clear() { assets.Clear(); instances.Clear(); }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) =>
            Start<TObject>(key is AssetReference r ? r.RuntimeKey : key, asset => asset);

        public static bool ReleaseInstance(GameObject instance)
        {
            if (!instances.Remove(instance)) return false;
            Object.Destroy(instance);
            return true;
        }

        internal static GameObject Track(GameObject instance) { instances.Add(instance); return instance; }

        internal static AsyncOperationHandle<T> Start<T>(object key, Func<Object, Object> produce)
        {
            var op = new AsyncOperationHandle<T>.Operation();
            Runner.Add(() =>
            {
                if (key != null && assets.TryGetValue(key, out Object asset) && asset != null) op.Finish(true, (T)(object)produce(asset));
                else
                {
                    Debug.LogError($"InvalidKeyException: No Location found for Key={key}");
                    op.Finish(false, default);
                }
            });
            return new AsyncOperationHandle<T>(op);
        }

        // Runs the operations started in a frame on the next one; a hidden object of the loop.
        sealed class Runner : Behaviour
        {
            static Runner current;
            readonly List<Action> pending = new List<Action>();

            internal static void Add(Action complete)
            {
                if (current == null)
                {
                    var go = new GameObject("Addressables");
                    Object.DontDestroyOnLoad(go);
                    current = go.AddComponent<Runner>();
                }
                current.pending.Add(complete);
            }

            void Update()
            {
                Action[] due = pending.ToArray();
                pending.Clear();
                foreach (Action a in due) a();
            }
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public struct AsyncOperationHandle<TObject>
    {
        internal sealed class Operation
        {
            internal AsyncOperationStatus status;
            internal TObject result;
            internal Action<AsyncOperationHandle<TObject>> completed;

            internal void Finish(bool succeeded, TObject value)
            {
                status = succeeded ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed;
                result = value;
                Action<AsyncOperationHandle<TObject>> callbacks = completed;
                completed = null;
                callbacks?.Invoke(new AsyncOperationHandle<TObject>(this));
            }
        }

        readonly Operation op;

        internal AsyncOperationHandle(Operation op) { this.op = op; }

        public bool IsDone => op.status != AsyncOperationStatus.None;
        public TObject Result => op.result;

        // A callback added after the operation is done runs at once.
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add { if (IsDone) value(this); else op.completed += value; }
            remove { op.completed -= value; }
        }
    }
}
