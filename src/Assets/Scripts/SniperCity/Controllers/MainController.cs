/*
 * Singleton holding the current level index and switching between the "Menu" and "Game" scenes. As
 * a plain static object, it keeps Level across the scene loads it triggers.
 */
using UnityEngine.SceneManagement;

namespace Assets.Scripts.SniperCity.Controllers
{
    public class MainController
    {
        private static readonly MainController _instance = new MainController();

        private const string MENU = "Menu";
        private const string GAME = "Game";

        private MainController()
        {

        }

        /// <summary>
        /// Zero-based index into Config.Levels.
        /// </summary>
        public int Level = 0;
        public bool IsInit;

        public static MainController GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Loads the saved Config; the menu calls it before any panel reads Config.
        /// </summary>
        public void Initialize()
        {
            Config.GetInstance().Load();
            IsInit = true;
        }

        //Games && Scenes Controller
        public void LoadMenu()
        {
            SceneManager.LoadScene(MENU, LoadSceneMode.Single);
        }

        public void LoadGame()
        {
            // Refuses indices at or past Levels.Length, so a Level set too high by SetLevelId
            // loads nothing.
            if (Level < Config.GetInstance().Levels.Length)
            {
                SceneManager.LoadScene(GAME);
            }
        }

        public void ReloadGame()
        {
            // Reloading keeps Level, so the same level restarts.
            SceneManager.LoadScene(GAME, LoadSceneMode.Single);
        }

        public void SetNextLevelId()
        {
            // Stops at the last level: with 30 levels, Level 29 stays 29.
            if (Level + 1 < Config.GetInstance().Levels.Length)
            {
                Level++;
            }
        }

        public void SetLevelId(int id)
        {
            Level = id;
        }

        /// <summary>
        /// Records access and status for the current Level; the caller saves Config.
        /// </summary>
        public void SetLevel(bool access, LevelStatus status)
        {
            Config.GetInstance().Levels[Level].Access = access;
            Config.GetInstance().Levels[Level].Status = status;
        }
    }
}
