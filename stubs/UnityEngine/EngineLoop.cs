// The stand-in engine's frame loop: the host's part of Unity. A run (the start, a test) steps it;
// each frame it advances Time and calls, on each active and enabled component, what Unity calls:
// Start (once, before its first Update), FixedUpdate, Update, coroutines and Invoke, LateUpdate,
// the end-of-frame coroutines, then the destroys that are due and any scene load asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<CoroutineRun> coroutines = new List<CoroutineRun>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<ScriptableObject> assets = new List<ScriptableObject>();

        /// <summary>The step of each frame in seconds of unscaled time (60 frames a second).</summary>
        public static float FrameStep = 1f / 60f;

        /// <summary>Empties the world and resets time: a fresh start for a run or a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            gameObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); assets.Clear();
            Time.ResetClock();
            Application.quitRequested = false;
            // Each run starts from the same fixed seed, so random sequences repeat from run to
            // run, while Unity seeds its generator differently at each start.
            Random.InitState(12345);
            SceneManager.ResetScenes();
            Resources.Clear();
            Input.ResetState();
            PlayerPrefs.Clear();
            InputSystem.InputSystem.ResetState();
            UnityEngine.AddressableAssets.Addressables.Clear();
        }

        /// <summary>Runs one frame of <paramref name="dt"/> unscaled seconds.</summary>
        public static void Step(float dt)
        {
            SceneManager.ProcessPendingLoad();
            Time.Advance(dt);

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.AdvanceFixed();
                // A component that is live but not yet started gets its FixedUpdate calls before
                // its Start, which runs further down in this frame, while Unity calls Start before
                // a component's first FixedUpdate.
                foreach (Behaviour b in Live()) Message(b, "FixedUpdate");
            }
            Time.RestoreDelta();
            foreach (Behaviour b in Live())
                if (!b.started) { b.started = true; Message(b, "Start"); }
            foreach (Behaviour b in Live())
                if (b.started) Message(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Behaviour b in Live())
                if (b.started) Message(b, "LateUpdate");
            RunCoroutines(true);
            RunDestroys();
        }

        public static void Step() => Step(FrameStep);

        /// <summary>Runs frames for <paramref name="seconds"/> of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameStep - 1e-4f);
            for (int i = 0; i < frames; i++) Step(FrameStep);
        }

        /// <summary>Runs frames until <paramref name="done"/> holds; false when it did not within <paramref name="maxSeconds"/>.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            float start = Time.unscaledTime;
            while (!done())
            {
                if (Time.unscaledTime - start > maxSeconds) return false;
                Step(FrameStep);
            }
            return true;
        }

        /// <summary>
        /// Makes a GameObject a prefab: an asset of the project, outside every scene, that Instantiate copies.
        /// Make it before adding its components, so that none of them wakes.
        /// </summary>
        public static GameObject MakePrefab(GameObject go)
        {
            bool wasActive = go.activeInHierarchy;
            go.isAsset = true;
            if (wasActive) go.Deactivate();
            return go;
        }

        internal static IEnumerable<Behaviour> Live() =>
            behaviours.ToArray().Where(b => !b.destroyed && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy);

        internal static void Register(GameObject go) { if (!gameObjects.Contains(go)) gameObjects.Add(go); }
        internal static void Unregister(GameObject go) => gameObjects.Remove(go);
        internal static void Track(Behaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }
        internal static void RegisterAsset(ScriptableObject so) => assets.Add(so);

        internal static IEnumerable<GameObject> AllGameObjects() => gameObjects.Where(g => !g.destroyed && !g.IsAsset).ToArray();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return assets.Where(a => !a.destroyed && type.IsInstanceOfType(a)).Cast<Object>().ToArray();
            var found = new List<Object>();
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (go.destroyed || go.IsAsset || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a message (Awake, Update, ...) on a component, if it has one.</summary>
        internal static void Message(Behaviour b, string name) => InvokeMessage(b, name, null);

        internal static void InvokeMessage(Behaviour b, string name, object arg)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg };
            try
            {
                object result = m.Invoke(b, args);
                // Any message that returns an IEnumerator is run as a coroutine here, while Unity
                // does that only for some messages, such as Start, and not for Awake or Update.
                if (result is IEnumerator routine && b is MonoBehaviour mb && mb.isActiveAndEnabled) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void InvokeAssetMessage(ScriptableObject so, string name)
        {
            MethodInfo m = FindMethod(so.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) m.Invoke(so, null);
        }

        /// <summary>When true, an exception in a component's message stops the run (tests set it); Unity logs it and goes on.</summary>
        public static bool ThrowExceptions = false;

        // Coroutines
        internal sealed class CoroutineRun
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public IEnumerator root;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn;
            public int frame;
            public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var run = new CoroutineRun { owner = owner, root = routine };
            run.handle = new Coroutine(run);
            run.stack.Push(routine);
            Advance(run);
            if (!run.done) coroutines.Add(run);
            return run.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c) => Stop(r => r.owner == owner && r.handle == c);
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator e) => Stop(r => r.owner == owner && r.root == e);
        /// <summary>
        /// This stops any coroutine whose enumerator's type name contains the method name in angle
        /// brackets, including those started with the IEnumerator overload, while Unity's
        /// StopCoroutine(string) stops only coroutines that were started by name.
        /// </summary>
        internal static void StopCoroutine(MonoBehaviour owner, string name) =>
            Stop(r => r.owner == owner && r.root.GetType().Name.Contains("<" + name + ">"));
        internal static void StopAllCoroutines(MonoBehaviour owner) => Stop(r => r.owner == owner);
        static void Stop(Func<CoroutineRun, bool> which)
        {
            foreach (CoroutineRun r in coroutines.Where(which).ToArray()) { r.done = true; coroutines.Remove(r); }
        }

        // Moves a coroutine on until it yields something to wait for; true when it finished.
        static void Advance(CoroutineRun run)
        {
            while (run.stack.Count > 0)
            {
                if (run.done) return;
                IEnumerator top = run.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    run.done = true;
                    Debug.LogException(e);
                    if (ThrowExceptions) throw;
                    return;
                }
                if (run.done) return;
                if (!more) { run.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { run.stack.Push(nested); continue; }
                run.frame = Time.frameCount;
                run.waitingOn = y switch
                {
                    WaitForSeconds w => new Deadline(Time.time + w.seconds, false),
                    WaitForSecondsRealtime w => new Deadline(Time.unscaledTime + w.waitTime, true),
                    _ => y
                };
                return;
            }
            run.done = true;
        }

        sealed class Deadline
        {
            public readonly float at; public readonly bool realtime;
            public Deadline(float at, bool realtime) { this.at = at; this.realtime = realtime; }
        }

        static bool Ready(object w, bool endOfFrame)
        {
            switch (w)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case Deadline d: return !endOfFrame && (d.realtime ? Time.unscaledTime : Time.time) >= d.at - 1e-5f;
                case CustomYieldInstruction c: return !endOfFrame && !c.keepWaiting;
                case Coroutine c: return !endOfFrame && c.IsDone;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                default: return !endOfFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (CoroutineRun run in coroutines.ToArray())
            {
                if (run.done) continue;
                if (run.owner.destroyed || !run.owner.gameObject.activeInHierarchy) { run.done = true; continue; }
                if (!(run.waitingOn is WaitForEndOfFrame) && run.frame == Time.frameCount) continue;
                if (!Ready(run.waitingOn, endOfFrame)) continue;
                Advance(run);
            }
            coroutines.RemoveAll(r => r.done);
        }

        // Invoke and InvokeRepeating
        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float repeat; }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.OrderBy(x => x.at).ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.at - 1e-5f) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner.isActiveAndEnabled || i.repeat <= 0f) InvokeMessage(i.owner, i.method, null);
            }
        }

        // Destroy
        internal static void ScheduleDestroy(Object obj, float delay) => pendingDestroys.Add((obj, Time.time + delay));

        static void RunDestroys()
        {
            foreach (var (obj, at) in pendingDestroys.ToArray())
            {
                if (Time.time < at - 1e-5f) continue;
                pendingDestroys.Remove((obj, at));
                obj.DestroyNow();
            }
        }

        // Scene change: what was not kept with DontDestroyOnLoad goes.
        internal static void DestroySceneObjects()
        {
            foreach (GameObject go in gameObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad && !go.isAsset) go.DestroyNow();
        }
    }
}
