/*
 * Level-select screen. Initialize preselects the highest accessible level and spreads the level
 * entries across the containers in order. Back returns to Main and Play starts the selected level.
 */
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class LevelPanel : Base.UnityPanel
    {
        public Button Back;
        public Button Play;

        public ToggleGroup Group;
        public GameObject Level;

        public Container[] Containers;

        private MenuPanelsManager _mainMenu;

        public override Panel Type { get { return Panel.Level; } }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();
            SetLastCompletedLevel();

            int levelIndex = 0;
            for (int i = 0; i < Containers.Length; i++)
            {
                // levelIndex carries over between containers, so each one continues where the
                // previous one stopped.
                Containers[i].FillContainer(ref Config.GetInstance().Levels, ref Level, ref levelIndex, ref Group);
            }

            Back.onClick.AddListener(BackHandler);
            Play.onClick.AddListener(PlayHandler);
        }

        private void SetLastCompletedLevel()
        {
            // Keeps the highest index whose level is accessible, or 0 when none is; if levels 0 to
            // 3 are accessible, level 3 is selected.
            int l = 0;

            for (int i = 0; i < Config.GetInstance().Levels.Length; i++)
            {
                if (Config.GetInstance().Levels[i].Access)
                {
                    l = i;
                }
            }

            MainController.GetInstance().SetLevelId(l);
        }

        private void BackHandler()
        {
            _mainMenu.PlayOnClick();
            _mainMenu.SwitchPanel(Panel.Main);
        }

        private void PlayHandler()
        {
            _mainMenu.PlayOnClick();
            // Starts whichever level id was set last, either by this preselection or by a toggled
            // level entry.
            MainController.GetInstance().LoadGame();
        }
    }
}
