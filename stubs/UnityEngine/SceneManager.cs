// Stand-in for the Unity engine's scene manager, not the engine itself; Engine.cs builds the scenes.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame every object not kept by DontDestroyOnLoad goes and the scene
        /// that the host registered under the name is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }
    }
}
