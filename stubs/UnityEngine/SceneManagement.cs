// Stand-in for the Unity engine: scene loading. LoadScene records the name; at the end of the
// frame the scene's objects (not DontDestroyOnLoad ones) are destroyed and SceneLoaded tells the
// example or the test, which builds the next scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string pending;
        private static string active = "";

        /// <summary>Every scene that the code asked for, in order.</summary>
        public static readonly List<string> Requested = new List<string>();

        /// <summary>Raised once the old scene's objects are gone.</summary>
        public static event Action<string> SceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Requested.Add(sceneName);
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        internal static void FinishLoad()
        {
            if (pending == null)
            {
                return;
            }
            string name = pending;
            pending = null;
            foreach (GameObject go in Engine.objects.ToArray().Where(o => o.transform.parent == null && !o.dontDestroyOnLoad))
            {
                Engine.DestroyNow(go);
            }
            active = name;
            SceneLoaded?.Invoke(name);
        }

        internal static void Clear()
        {
            pending = null;
            active = "";
            Requested.Clear();
            SceneLoaded = null;
        }
    }
}
