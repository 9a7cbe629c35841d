// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): loading a scene clears the objects
// of the one before; the host then builds what the new scene holds.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.ClearObjects();
            Application.loadedLevelName = sceneName;
        }
    }
}
