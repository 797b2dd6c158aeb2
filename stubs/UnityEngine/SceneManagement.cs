// Stand-in for Unity's scene management: scenes are built by the host's registered builders.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Loads at the start of the next frame, as Unity does.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // This stub ignores the mode argument, unlike Unity, where Additive keeps the scenes
            // already loaded open.
            Engine.QueueLoad(Engine.IndexOf(sceneName));
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.QueueLoad(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.LoadAsync(sceneBuildIndex);
        }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(scene, mode);
            }
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }
    }
}
