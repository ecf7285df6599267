// Stand-in for UnityEngine.SceneManagement: any scene name loads as an empty, valid, loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public enum LocalPhysicsMode { None = 0 }

    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode { get; set; }
        public LocalPhysicsMode localPhysicsMode { get; set; }
        public LoadSceneParameters(LoadSceneMode mode) { loadSceneMode = mode; localPhysicsMode = LocalPhysicsMode.None; }
    }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        private SceneManager.Info Info => SceneManager.Get(handle);
        public string name => Info?.name;
        public string path => Info?.path;
        public bool isLoaded => Info?.loaded ?? false;
        /// <summary>
        /// The index here is the scene's position in the loaded list, unlike Unity, where it is the
        /// scene's index in Build Settings.
        /// </summary>
        public int buildIndex => Info == null ? -1 : SceneManager.scenes.IndexOf(Info);
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => Info != null;
        public GameObject[] GetRootGameObjects() { var h = handle; return Engine.AllGameObjects().Where(g => g.transform.parent == null && g.sceneHandle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal sealed class Info { public int handle; public string name, path; public bool loaded; }

        internal static readonly List<Info> scenes = new List<Info>();
        private static int nextHandle = 2;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        static SceneManager() => Reset();

        internal static void Reset()
        {
            scenes.Clear();
            scenes.Add(new Info { handle = 1, name = "Main", path = "Assets/Scenes/Main.unity", loaded = true });
            Engine.ActiveSceneHandle = 1;
            nextHandle = 2;
        }

        internal static Info Get(int handle) => scenes.FirstOrDefault(s => s.handle == handle);

        public static int sceneCount => scenes.Count;
        /// <summary>
        /// Counts the loaded scenes, whereas Unity counts the scenes listed in Build Settings.
        /// </summary>
        public static int sceneCountInBuildSettings => scenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(scenes[index].handle);
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneHandle);
        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name || s.path == name)?.handle ?? 0);
        public static Scene GetSceneByPath(string path) => new Scene(scenes.FirstOrDefault(s => s.path == path || s.name == path)?.handle ?? 0);
        public static Scene GetSceneByBuildIndex(int index) => index >= 0 && index < scenes.Count ? new Scene(scenes[index].handle) : new Scene(0);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid() || !scene.isLoaded) return false;
            var old = GetActiveScene();
            Engine.ActiveSceneHandle = scene.handle;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }

        private static string NameOf(string pathOrName)
        {
            var n = pathOrName.Replace('\\', '/');
            n = n.Substring(n.LastIndexOf('/') + 1);
            return n.EndsWith(".unity") ? n.Substring(0, n.Length - 6) : n;
        }

        private static string PathOf(string pathOrName) =>
            pathOrName.Contains('/') ? (pathOrName.EndsWith(".unity") ? pathOrName : pathOrName + ".unity") : "Assets/Scenes/" + pathOrName + ".unity";

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The scene loads and sceneLoaded fires during this call, while Unity finishes a LoadScene
        /// in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Load(sceneName, mode);
        /// <summary>
        /// Loads a new empty scene named "Scene" plus the index, for example "Scene3" for 3,
        /// instead of the Build Settings entry Unity would load.
        /// </summary>
        public static void LoadScene(int buildIndex) => LoadScene("Scene" + buildIndex);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, new LoadSceneParameters(mode));

        /// <summary>The scene is loaded at the end of the next frame, as an async load is.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters parameters)
        {
            var op = new AsyncOperation();
            bool done = false;
            op.doneCheck = () => done;
            Action tick = null;
            int startFrame = Time.frameCount;
            tick = () =>
            {
                if (done || Time.frameCount <= startFrame) return;
                done = true;
                Engine.lateTickers.Remove(tick);
                Load(sceneName, parameters.loadSceneMode);
                op.RaiseCompleted();
            };
            Engine.lateTickers.Add(tick);
            return op;
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var s in scenes.ToList()) Unload(s);
            var info = new Info { handle = nextHandle++, name = NameOf(sceneName), path = PathOf(sceneName), loaded = true };
            scenes.Add(info);
            var scene = new Scene(info.handle);
            if (mode == LoadSceneMode.Single) Engine.ActiveSceneHandle = info.handle;
            sceneLoaded?.Invoke(scene, mode);
        }

        private static void Unload(Info info)
        {
            Engine.DestroyScene(info.handle);
            info.loaded = false;
            scenes.Remove(info);
            sceneUnloaded?.Invoke(new Scene(info.handle));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        /// <summary>
        /// The scene is unloaded before this returns, unlike Unity's asynchronous unload.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var info = Get(scene.handle);
            if (info != null) Unload(info);
            if (Engine.ActiveSceneHandle == scene.handle && scenes.Count > 0) Engine.ActiveSceneHandle = scenes[0].handle;
            return new AsyncOperation();
        }
    }
}
