// Stand-in for UnityEngine.SceneManagement: scene loads happen at the end of the frame in
// EngineHost, which builds the scene's content through the Player's scene list.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() { return name != null; }
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.CurrentScene, buildIndex = EngineHost.Scenes.IndexOf(EngineHost.CurrentScene) };
        }
        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(EngineHost.Scenes[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.RequestScene(sceneName);
            var op = new AsyncOperation();
            sceneLoaded += Done;
            void Done(Scene s, LoadSceneMode m) { op.isDone = true; sceneLoaded -= Done; }
            return op;
        }

        internal static void RaiseSceneLoaded(string name, int index)
        {
            // Always reports Single in this stub; Unity passes the mode the load used.
            if (sceneLoaded != null) sceneLoaded(new Scene { name = name, buildIndex = index }, LoadSceneMode.Single);
        }
    }
}
