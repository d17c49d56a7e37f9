// Stand-in for Unity's scene manager (not rebuilt): a load happens at the start of the next frame,
// from the host's scene list.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Engine.Scenes.FindIndex(s => s.name == sceneName));
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.ActiveScene };
    }
}
