namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Scene names of the game. The loader scene holds the persistent UI; the main scene holds the board.
    /// </summary>
    public static class SceneManager
    {
        public const string MainSceneName = "Main";

        public static void LoadMainScene()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(MainSceneName);
        }
    }
}
