// Stand-in for the Unity engine's scenes (UnityEngine.SceneManagement). A load asked for during a
// frame happens at its end: all but DontDestroyOnLoad objects go, then the scene's builder runs.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };

        public static void LoadScene(string sceneName)
        {
            LoadScene(Host.sceneNames.IndexOf(sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }
    }
}
