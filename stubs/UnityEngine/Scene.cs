// Stand-in for Unity's engine (UnityEngine.SceneManagement): scenes are the builders registered with EngineHost.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string _name;
        internal Scene(string name) { _name = name; }
        public string name => _name ?? "";
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);
        /// <summary>Takes effect at the end of the current frame (at once between frames).</summary>
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName, false);
        /// <summary>Loads at the end of the current (or next) frame, once allowSceneActivation is on.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.RequestLoad(sceneName, true);
    }
}
