// Plain stand-in for the Unity engine: SceneManager (only what the game calls).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>Loads are queued and carried out at the start of the next Host.RunFrame, in order.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.QueueLoad(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName) { Host.QueueLoad(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Host.QueueLoad(sceneBuildIndex, mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.QueueLoad(sceneName, mode); }
    }
}
