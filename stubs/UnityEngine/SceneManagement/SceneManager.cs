// Stand-in for the Unity engine's SceneManager: the load happens at the end of the frame (see Engine).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }
    }
}
