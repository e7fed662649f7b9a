// Stand-in for UnityEngine.SceneManagement: scenes by name. Scenes are made in Unity's editor and are
// not written here: loading one destroys what was not kept with DontDestroyOnLoad, makes it the active
// scene and tells sceneLoaded, where a run may build what that scene holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly int handle;
        readonly string sceneName;
        internal Scene(int handle, string name) { this.handle = handle; sceneName = name; }

        public string name => sceneName;
        public int buildIndex => SceneManager.BuildIndexOf(sceneName);

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static int nextHandle = 1;
        static Scene active = new Scene(nextHandle++, "");
        static readonly List<Scene> loaded = new List<Scene> { active };
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

        /// <summary>The scenes of the build settings, in order; a run may list them so that scenes load by index.</summary>
        public static readonly List<string> BuildScenes = new List<string>();

        internal static readonly Scene DontDestroyOnLoadScene = new Scene(-1, "DontDestroyOnLoad");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        internal static int BuildIndexOf(string name) => BuildScenes.IndexOf(name);

        // Unity loads a scene at the start of the next frame.
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add((sceneName, mode, null));
        public static void LoadScene(int sceneBuildIndex) => LoadScene(BuildScenes[sceneBuildIndex]);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add((sceneName, mode, op));
            return op;
        }

        internal static void ProcessPendingLoad()
        {
            foreach (var (name, mode, op) in pending.ToArray())
            {
                if (op != null && !op.allowSceneActivation) continue;
                pending.Remove((name, mode, op));
                var scene = new Scene(nextHandle++, name);
                if (mode == LoadSceneMode.Single)
                {
                    EngineLoop.DestroySceneObjects();
                    loaded.Clear();
                    active = scene;
                }
                loaded.Add(scene);
                op?.Finish();
                sceneLoaded?.Invoke(scene, mode);
            }
        }

        internal static void ResetScenes()
        {
            pending.Clear(); loaded.Clear();
            active = new Scene(nextHandle++, "");
            loaded.Add(active);
            sceneLoaded = null;
        }
    }
}
