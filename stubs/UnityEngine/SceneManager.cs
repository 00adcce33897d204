// Stand-in for Unity's UnityEngine.SceneManagement: a scene load that takes effect at the end of the frame.
namespace UnityEngine
{
    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object is destroyed and the host's scene of that name is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.requestScene(sceneName);
            return new AsyncOperation();
        }
    }
}
