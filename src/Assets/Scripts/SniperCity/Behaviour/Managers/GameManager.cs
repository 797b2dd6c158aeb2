using System.Collections;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    /// <summary>
    /// Wires the managers and the game panel, then turns each finish reason into rewards and an end
    /// panel.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        #region Fields

        [Header("Managers")]
		public PlayerManager   PlayerManager;
		public WeaponsManager  WeaponsManager;
        public GamePanelsManager  GamePanelsManager;
		public LevelManager    LevelManager;

        private GamePanel _gamePanel;
        private float     _delay;
		private bool      _aim;

        #endregion

        #region Event Methodes

        /// <summary>
        /// Initializes values.
        /// </summary>
        private void Awake()
        {
            // Pause in seconds before an end panel appears.
            _delay = 0.5f;
            // Must run before PlayerManager.Initialize, which records the rotation this call sets.
            LevelManager.Initialize(PlayerManager);
            PlayerManager.Initialize();
            WeaponsManager.Initialize();
            GamePanelsManager.Initialize();
            // Runs last, since it reads the weapon and panels that the calls above prepare.
            Initialize();
        }
		/// <summary>
		/// Invokes game started peroperty and if levelId is equal 0 than calls ShowStartDialog methode.
		/// </summary>
		private void Start()
        {
            ControllerGame.GetInstance().FinishInit();
			// Only the first level opens with the briefing dialog.
			if (MainController.GetInstance().Level == 0)
            {
                ShowStartDialog();
            }
        }

        private void Update()
		{
            PlayerManager.SetRotation(_gamePanel.Joystick.Position);
            _gamePanel.Radar.Detected();
		}

        #endregion

        #region Event Menodes

        /// <summary>
        /// Initializes managers and adds their subscribers.
        /// </summary>
        public void Initialize()
        {
            ControllerGame.GetInstance().OnFinishedGame = FinishedGameHandler;
            ControllerGame.GetInstance().OnEnemyShooting = EnemyShootingHandler;
            // Assigned after WeaponsManager.Initialize, so the first weapon update raises no
            // handler; SetAmmo below covers that case.
            WeaponsManager.OnWeaponUpdate = WeaponUpdateHandler;

            _aim = false;
            _gamePanel = GamePanelsManager.GetPanel<GamePanel>();
            _gamePanel.Scope.SetScopeHandler(WeaponsManager.ScopeHandler);
            _gamePanel.SetAimHandler(AimHandler);
            _gamePanel.SetFireHandler(FireHandler);

            SetAmmo();
        }
		/// <summary>
		/// Shows ModalDiaog with level description when game starts.
		/// </summary>
		private void ShowStartDialog()
        {
            // The game stays paused until the dialog button resets timeScale.
            Time.timeScale = 0f;
			var dialogDetails = new ModalDialogDetails();

            dialogDetails.Header = "<color=red>IMPORTANT MESSAGE</color>";
            dialogDetails.Label  = "Terrorists have taken over the city, it’s your job to free the city";

            dialogDetails.btn1Details       = new EventButtonDetails();
            dialogDetails.btn1Details.Title = "<color=green>Yes, Sir!</color>";
            dialogDetails.btn1Details.EventsAction = () =>
                {
                    Time.timeScale = 1f;
		    	};
			ModalDialog.Instance.ShowDialog(dialogDetails);
		}
		/// <summary>
        /// Sets cartidge ammount and weapons ammount texts.
		/// </summary>
		private void SetAmmo()
		{
            _gamePanel.SetAmmo(WeaponsManager.Weapon.CurrentCage, WeaponsManager.Weapon.Ammo);
		}
		/// <summary>
		/// Shows or hides scope, changes area of the screen to touch according to Aim mode on or off.  
		/// </summary>
		private void AimHandler()
		{
			// Each call toggles aim: while aiming the scope is shown and the crosshair is hidden.
			_aim = !_aim;

			_gamePanel.SetCrosshair(!_aim);
			_gamePanel.Scope.gameObject.SetActive(_aim);
			// The zoom slider runs over the indexes of Multiplicity, so three entries give 0 to 2.
			_gamePanel.Scope.Zoom.maxValue = WeaponsManager.Weapon.Multiplicity.Length - 1;
            if (_aim)
			{
				WeaponsManager.HideWeapon();
			}
			else
			{
				WeaponsManager.ShowWeapon();
			}

            WeaponsManager.Weapon.Aim(_aim);
		}
        /// <summary>
        /// Subscribed FireHandler methode.
        /// </summary>
		private void FireHandler()
		{
            WeaponsManager.FireWeapon();
			SetAmmo();
		}
        /// <summary>
        /// Sets ammo and aim mod off when weapon is updated.
        /// </summary>
        private void WeaponUpdateHandler()
		{
            // Calling AimHandler while aiming toggles aim off, so a new weapon starts unscoped.
            if (_aim)
				AimHandler();
			
            SetAmmo();
		}
        /// <summary>
        /// Sets damage to the player. 
        /// </summary>
        /// <param name="damage">Damage.</param>
        private void EnemyShootingHandler(float damage)
		{
			PlayerManager.SetDamage(damage, _gamePanel.Health);
		}
        /// <summary>
        /// Perform FinishedGameHandler by finish reason.
        /// </summary>
        /// <param name="finished">Finish reason.</param>
        private void FinishedGameHandler(Finished finished)
		{
            PlayerManager.DeactivatePlayer();
           
			// Only Complete and the default branch pay rewards and save progress; death and
			// running out of ammo pay nothing.
			switch (finished)
			{
                case Finished.OutOfAmmo:
    				FinishedOutOfAmmo();
    			    break;
                case Finished.Complete:
                    FinishedCompleteGame(ToEndTheLevel());
                    break;
                case Finished.PlayerDie:
                    FinishedDie();
                    break;
                default:
                    // Every other finish reason is shown as a win.
                    FinishedKillAll(ToEndTheLevel());
                    break;
			}
		}

        /// <summary>
        /// Gets the details for level completion.
        /// </summary>
        private DetailsLevelCompletion ToEndTheLevel()
        {
            // The reward depends on the kill count and the player's remaining health.
            DetailsLevelCompletion details = Reward.GetInstance().GetReward(ControllerGame.GetInstance().Kills, PlayerManager.Health);
            LevelManager.SetLevelState(details.Status, MainController.GetInstance().Level);

            // Money is added after SetLevelState has already saved, so Save runs again to keep it.
            Config.GetInstance().Money.Add(details.MoneyReward);
            Config.GetInstance().Save();

            return details;
        }
        /// <summary>
        /// Shows "Win" panel.
        /// </summary>
        private void FinishedKillAll(DetailsLevelCompletion detail)
        {
            GamePanelsManager.GetPanel<WinPanel>().Stars.SetStars(detail.Status);
            GamePanelsManager.GetPanel<WinPanel>().SetReward(detail.MoneyReward);
            GamePanelsManager.PlayOnWin();
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.Win));
        }
        /// <summary>
        /// Shows "Lose" panel
        /// </summary>
        private void FinishedDie()
        {
            GamePanelsManager.PlayOnLose();
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.Lose));
        }
        /// <summary>
        /// Show "Congratulations" panel
        /// </summary>
        private void FinishedCompleteGame(DetailsLevelCompletion detail)
        {
            GamePanelsManager.GetPanel<CompletePanel>().Stars.SetStars(detail.Status);
            GamePanelsManager.GetPanel<CompletePanel>().SetReward(detail.MoneyReward);
            GamePanelsManager.PlayOnCongratulation();
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.Complete));
        }
        /// <summary>
        /// Shows "OutOfAmmo" panel
        /// </summary>
        private void FinishedOutOfAmmo()
        {
            GamePanelsManager.PlayOnLose();
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.OutOfAmmo));
        }
        /// <summary>
        /// Shows panels with delay.
        /// </summary>
        /// <returns>The panel with delay.</returns>
        /// <param name="delay">Delay.</param>
        /// <param name="panel">Panel.</param>
        private IEnumerator ShowPanelWithDelay(float delay, Panel panel)
        {
            // WaitForSeconds counts scaled time, so it only advances while timeScale is above
            // zero.
            yield return new WaitForSeconds(delay);
            GamePanelsManager.SwitchPanel(panel);
        }

        #endregion
    }
}
