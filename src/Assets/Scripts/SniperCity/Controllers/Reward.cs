using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// Pays a won level by the rules that MainPanel's info dialog tells the player.
    /// </summary>
    public class Reward
    {
        private static readonly Reward _instance = new Reward();

        private Reward()
        {

        }

        public static Reward GetInstance()
        {
            return _instance;
        }

        public DetailsLevelCompletion GetReward(List<Kill> kills, float health)
        {
            bool headshots = kills.All(k => k == Kill.Head);
            bool healthy = health >= 60f;

            DetailsLevelCompletion details = new DetailsLevelCompletion();
            // $200 for the level, $50 per body kill, $100 per head kill, and $100 with 60 or more
            // health.
            details.MoneyReward = 200 + kills.Count(k => k == Kill.Body) * 50 + kills.Count(k => k == Kill.Head) * 100 + (healthy ? 100 : 0);

            // Excellent takes both, Good either one.
            if (headshots && healthy)
            {
                details.Status = LevelStatus.Excellent;
            }
            else if (headshots || healthy)
            {
                details.Status = LevelStatus.Good;
            }
            else
            {
                details.Status = LevelStatus.Finished;
            }

            return details;
        }
    }
}
