// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load happens at the end of
// the frame, through the builder the host registered for that scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { Engine.pendingScene = Engine.SceneIndex(sceneName); }
        public static Scene GetActiveScene() { return Engine.activeScene; }
    }
}
