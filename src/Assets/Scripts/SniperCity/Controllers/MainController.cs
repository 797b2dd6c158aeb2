using UnityEngine.SceneManagement;

namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// Scene navigation singleton; Level holds the current level index in memory only.
    /// </summary>
    public class MainController
    {
        private static readonly MainController _instance = new MainController();

        private const string MENU = "Menu";
        private const string GAME = "Game";

        private MainController()
        {

        }

        public int Level = 0;

        public static MainController GetInstance()
        {
            return _instance;
        }

        //Games && Scenes Controller
        public void LoadMenu()
        {
            SceneManager.LoadScene(MENU, LoadSceneMode.Single);
        }

        public void LoadGame()
        {
            // Loads only for a valid index; otherwise nothing happens.
            if (Level < Config.GetInstance().Levels.Length)
            {
                SceneManager.LoadScene(GAME);
            }
        }

        public void ReloadGame()
        {
            SceneManager.LoadScene(GAME, LoadSceneMode.Single);
        }

        public void SetNextLevelId()
        {
            // Stops at the last index; e.g. with 30 levels Level never goes past 29.
            if (Level + 1 < Config.GetInstance().Levels.Length)
            {
                Level++;
            }
        }
    }
}
