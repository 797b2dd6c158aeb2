/*
 * Shows one level as a selectable toggle. The toggle is clickable only when the level is
 * accessible, shows a one-based number and turns on exactly one of four status badges. When
 * selected, it reports the zero-based level index to MainController.
 */
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Level : MonoBehaviour
    {
        public Toggle Toggle;
        public Text Lable;
        public GameObject Unfinished;
        public GameObject Finished;
        public GameObject Good;
        public GameObject Excellent;

        /// <summary>
        /// Zero-based position of this level in the level array, captured at initialization.
        /// </summary>
        private int _id;

        public void Initialize(ref int id, ref SniperCity.Level level)
        {
            _id = id;
            Toggle.interactable = level.Access;
            // The stored index is zero-based, so index 0 is labelled "1".
            Lable.text = (_id + 1).ToString();
            SetStatus(level.Status);
            Toggle.onValueChanged.AddListener(ToggleHandler);
        }

        /// <summary>
        /// Any status other than Finished, Good or Excellent, including unfinished, shows the
        /// Unfinished badge.
        /// </summary>
        private void SetStatus(LevelStatus status)
        {
            switch (status)
            {
                case LevelStatus.Finished:
                    SetFinishedStatus();
                    break;
                case LevelStatus.Good:
                    SetGoodStatus();
                    break;
                case LevelStatus.Excellent:
                    SetExcellentStatus();
                    break;
                default:
                    SetUnfinishedStatus();
                    break;
            }
        }

        private void SetExcellentStatus()
        {
            Unfinished.SetActive(false);
            Finished.SetActive(false);
            Good.SetActive(false);
            Excellent.SetActive(true);
        }

        private void SetGoodStatus()
        {
            Unfinished.SetActive(false);
            Finished.SetActive(false);
            Good.SetActive(true);
            Excellent.SetActive(false);
        }

        private void SetFinishedStatus()
        {
            Unfinished.SetActive(false);
            Finished.SetActive(true);
            Good.SetActive(false);
            Excellent.SetActive(false);
        }

        private void SetUnfinishedStatus()
        {
            Unfinished.SetActive(true);
            Finished.SetActive(false);
            Good.SetActive(false);
            Excellent.SetActive(false);
        }

        /// <summary>
        /// In a ToggleGroup, selecting one toggle also fires this with false on the toggle switched
        /// off, so only the true event changes the chosen level.
        /// </summary>
        public void ToggleHandler(bool isOn)
        {
            if (isOn)
            {
                MainController.GetInstance().SetLevelId(_id);
            }
        }
    }
}
