// Stand-in for the Unity engine's scene manager.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
