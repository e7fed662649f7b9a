// Stand-in for UnityEngine.ScriptableObject and Resources. Game content is made in Unity's editor; a run
// makes the entries it needs with ScriptableObject.CreateInstance and puts them under a Resources path
// with Resources.Add, where Resources.LoadAll finds them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.InitSerialized(so);
            EngineLoop.RegisterAsset(so);
            EngineLoop.InvokeAssetMessage(so, "Awake");
            EngineLoop.InvokeAssetMessage(so, "OnEnable");
            return so;
        }
    }

    public static class Resources
    {
        static readonly List<(string path, Object asset)> store = new List<(string, Object)>();

        /// <summary>Puts an asset under a Resources folder, as the project's files would hold it.</summary>
        public static void Add(string path, Object asset) => store.Add((path.Trim('/'), asset));

        internal static void Clear() => store.Clear();

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = path.Trim('/');
            return store.Where(e => (e.path == path || e.path.StartsWith(path + "/")) && e.asset is T && e.asset)
                .Select(e => (T)e.asset).ToArray();
        }
    }
}
