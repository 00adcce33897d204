// Stand-in for Unity's UnityEngine.SceneManagement: a scene load that takes a few frames, as a real one does.
namespace UnityEngine
{
    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ten frames on, every object is destroyed and the host's scene of that name is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.requestScene(sceneName);
            return new AsyncOperation();
        }
    }
}
