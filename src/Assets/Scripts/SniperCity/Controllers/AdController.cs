/*
 * Singleton wrapper that shows an interstitial through AdMob_Manager only when one is ready and
 * not still loading. Otherwise the call does nothing, so callers need no readiness check of their
 * own.
 */
namespace Assets.Scripts.SniperCity.Controllers
{
    public class AdController
    {
        private static readonly AdController _instance = new AdController();

        private AdController()
        {

        }

        public static AdController GetInstance()
        {
            return _instance;
        }

        public void ShowInterstitial()
        {
            if (!AdMob_Manager.Instance.IntIsLoading && AdMob_Manager.Instance.IntIsReady)
            {
                AdMob_Manager.Instance.ShowInterstitial(false);
            }
        }
    }
}
