// Stand-in for Unity's engine (UnityEngine.SceneManagement): scenes are the builders registered with EngineHost.RegisterScene.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string _name;
        internal Scene(string name) { _name = name; }
        public string name => _name ?? "";
        public int buildIndex => EngineHost.SceneIndex(_name);
        public bool isLoaded => _name != null && (EngineHost.LoadedScenes.Contains(_name) || _name == EngineHost.DontDestroyScene);
        public bool IsValid() => _name != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() { var n = _name; return EngineHost.SceneRoots().Where(r => r.sceneField == n).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a._name == b._name;
        public static bool operator !=(Scene a, Scene b) => a._name != b._name;
        public override bool Equals(object o) => o is Scene s && s._name == _name;
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount => EngineHost.LoadedScenes.Count;
        internal static void RaiseLoaded(Scene s, LoadSceneMode mode) => sceneLoaded?.Invoke(s, mode);

        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);
        public static Scene GetSceneByName(string name) => EngineHost.LoadedScenes.Contains(name) ? new Scene(name) : default;
        public static Scene GetSceneAt(int index) => new Scene(EngineHost.LoadedScenes[index]);

        /// <summary>Takes effect at the end of the current frame (at once outside a frame).</summary>
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName, LoadSceneMode.Single, false);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineHost.RequestLoad(sceneName, mode, false);
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestLoad(EngineHost.SceneAt(sceneBuildIndex), LoadSceneMode.Single, false);
        /// <summary>Loads at the end of the current (or next) frame, once allowSceneActivation is on.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.RequestLoad(sceneName, LoadSceneMode.Single, true);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineHost.RequestLoad(sceneName, mode, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => EngineHost.RequestLoad(EngineHost.SceneAt(sceneBuildIndex), LoadSceneMode.Single, true);
    }
}
