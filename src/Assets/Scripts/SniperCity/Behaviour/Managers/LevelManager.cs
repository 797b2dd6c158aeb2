/*
 * Places the player at the current level's sniper point, spawns that level's enemies and records
 * the enemy count, then later saves a level's result and unlocks the next one. The level index
 * from the main controller selects the entry in Levels, so it must be below Levels.Length.
 */
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    public class LevelManager : MonoBehaviour
    {
        #region Fields

        public LevelSpawner[] Levels;

        #endregion
        /// <summary>
		/// Initializes spawners and game state values.
        /// </summary>
		public void Initialize(PlayerManager Player)
        {
            Player.transform.position = Levels[MainController.GetInstance().Level].Position;
            Player.transform.rotation = Levels[MainController.GetInstance().Level].Rotation;

            int length = Levels[MainController.GetInstance().Level].Spawners.Length;
            for (int i = 0; i < length; i++)
            {
                Levels[MainController.GetInstance().Level].Spawners[i].Spawn();
            }

            // The count is reset before being set, and the value passed is the number of spawners
            // run above.
            ControllerGame.GetInstance().ResetEnemyCount();
            ControllerGame.GetInstance().SetEnemyCount(length);
        }
		/// <summary>
		/// This methode update the persons's completion level.   
		/// </summary>
		/// <param name="status">Level status according to details of level completion.</param>
		public void SetLevelState(LevelStatus status, int level)
        {
            // A FirstEnter status still saves the config, but it neither marks the level nor
            // unlocks another.
            if (status != LevelStatus.FirstEnter)
            {
                MainController.GetInstance().SetLevel(true, status);

                // The bound check keeps the last level from unlocking past the array; with 5
                // levels, level 3 unlocks level 4 but level 4 unlocks nothing.
                if (level < Config.GetInstance().Levels.Length - 1)
                {
                    Config.GetInstance().Levels[level + 1].Access = true;
                }
            }

            Config.GetInstance().Save();
        }
    }
}
