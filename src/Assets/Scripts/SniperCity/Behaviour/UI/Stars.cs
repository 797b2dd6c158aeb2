/*
 * Shows the star rating for a LevelStatus by activating exactly one of three objects (Finished,
 * Good or Excellent) and hiding the other two, so a reused panel never shows two ratings at once.
 */
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Stars : MonoBehaviour
    {
        public GameObject Finished;
        public GameObject Good;
        public GameObject Excellent;

        public void SetStars(LevelStatus status)
        {
            switch (status)
            {
                case LevelStatus.Finished:
                    Finished.SetActive(true);
                    Good.SetActive(false);
                    Excellent.SetActive(false);
                    break;
                case LevelStatus.Good:
                    Good.SetActive(true);
                    Finished.SetActive(false);
                    Excellent.SetActive(false);
                    break;
                case LevelStatus.Excellent:
                    Excellent.SetActive(true);
                    Finished.SetActive(false);
                    Good.SetActive(false);
                    break;
                // Any LevelStatus value other than the three named cases shows the same view as
                // Finished.
                default:
                    Finished.SetActive(true);
                    Good.SetActive(false);
                    Excellent.SetActive(false);
                    break;
            }
        }
    }
}
