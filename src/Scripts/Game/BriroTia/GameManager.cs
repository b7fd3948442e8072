/*
 * Handles application lifecycle events for the game: on pause, focus loss or quit it schedules
 * local notifications and disconnects from GameSparks, and on resume it reconnects and, on the
 * "Game" scene outside the first-time flow, either fires the season-end signal or requests a data
 * sync. Notifications are always cancelled before being rescheduled, so only one set is pending.
 * On regaining focus, a coroutine keeps connection-failure popups suppressed for up to five
 * seconds or until GameSparks is available again. The Escape key is turned into a back-button
 * signal unless a tutorial is running.
 */
using System.Collections;
using Zendenor;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace BriroTia
{
    public class GameManager : MonoBehaviour
    {
		public TabName LastActiveTab { get; set; }

		[Inject]
		private SyncDataServiceCommand syncDataServiceCommand;
		[Inject]
		private INotificationManager notificationManager;
		[Inject]
		private GameSparksManager gamesparksManager;
		[Inject]
		private UISignal.BackButtonPressed BackButtonPressed;
		[Inject]
		private ServerModel serverModel;
		[Inject]
		private ServerSignal.SeasonEndSignal seasonEndSignal;
		[Inject]
		private PlayerModel playerModel;
		[Inject]
		private MothershipModel mothershipModel;
		[Inject]
		private GameDataModel gameDataModel;
		[Inject]
		private TutorialManager tutorialManager;

		public bool MustShowNewStandingsPopup { get; set; }
		
        #region Init
		private void Awake()
		{
			// Home is the tab that counts as last active until something sets another.
			LastActiveTab = TabName.Home;

			notificationManager.CancelAllNotifications();
		}
		
		private void Update() 
		{
			// Escape doubles as the back button; it is blocked during the tutorial so tutorial
			// steps cannot be skipped that way.
			if (Input.GetKeyDown(KeyCode.Escape) && !tutorialManager.IsTutorialInProgress())
			{
			    BackButtonPressed.Fire(Popup.None);
			}
		}
		#endregion

		private void OnApplicationQuit()
		{
			// Cancels before scheduling so notifications from earlier sessions are not duplicated.
			notificationManager.CancelAllNotifications();
			ScheduleNotifications();

			gamesparksManager.Disconnect();
		}

		/// <summary>
		/// Seconds left in the grace window used by RestoreBadConnectionCheck; refocusing resets it
		/// to 5.
		/// </summary>
		private float restoreConnectionTimer = 0f;
		/// <summary>
		/// Guards against starting a second RestoreBadConnectionCheck; a refocus while one runs
		/// only resets the timer.
		/// </summary>
		private bool coroutineRunning = false;
		
		private void OnApplicationPause(bool isPaused)
		{
			notificationManager.CancelAllNotifications();
			
			if (isPaused)
			{
				ScheduleNotifications();
				gamesparksManager.Disconnect();
			}
			else
			{
			    gamesparksManager.Reconnect();
				// Resync happens only in the "Game" scene and not during the first-time flow; an
				// ended season takes priority over a sync.
				if (SceneManager.GetActiveScene().name == "Game" && playerModel.UserStatus != UserStatus.InFTUE)
				{
					if (serverModel.IsSeasonOver())
					{
						seasonEndSignal.Fire(true);
					}
					else
					{
						syncDataServiceCommand.Fire(null);
				    }
				}
			}
		}

		private bool _isFocused = false;
		private void OnApplicationFocus(bool isFocused) 
		{
			_isFocused = isFocused;
			if (!isFocused)
			{
			    // Losing focus disconnects on purpose, so connection-failure popups are suppressed
			    // until the coroutine below clears the flag.
			    BadConnectionManager.Instance.IgnoreConnectionFailure = true;
				gamesparksManager.Disconnect();
			}
			else
			{
				gamesparksManager.Reconnect();
				restoreConnectionTimer = 5f;

				if(!coroutineRunning)
					StartCoroutine(RestoreBadConnectionCheck());
				
				if (SceneManager.GetActiveScene().name == "Game" && playerModel.UserStatus != UserStatus.InFTUE)
				{
					if (serverModel.IsSeasonOver())
					{
						seasonEndSignal.Fire(true);
					}
					else
					{
						syncDataServiceCommand.Fire(null);
					}
				}
			}
		}

		private void ScheduleNotifications()
		{
			// Crate, structure and season notifications need the server clock, so they are skipped
			// until the server model is initialised; each delay is an end time minus the current
			// server UTC time.
			if (serverModel.IsInit)
			{
				if (playerModel.IsInit)
				{
					RewardVO unlockingCrate = playerModel.GetUnlockingCrate(serverModel.UTCTime.Value);
					if (unlockingCrate != null)
					{
						notificationManager.ScheduleNotification(
							"RC_NOTIF_TITLE_004".ToLocalizedString(),
							string.Format(
								"RC_NOTIF_TEXT_004".ToLocalizedString(),
								unlockingCrate.RewardData.Name.ToLocalizedString()
							),
							unlockingCrate.EndOpeningTime - serverModel.UTCTime.Value
						);
					}
				}
				
				if (mothershipModel.IsInit)
				{
					MothershipStructureLevelVO upgradingStructure = mothershipModel.GetUpgradingStructure();
					if (upgradingStructure != null)
					{
						notificationManager.ScheduleNotification(
							"RC_NOTIF_TITLE_003".ToLocalizedString(),
							string.Format(
								"RC_NOTIF_TEXT_003".ToLocalizedString(),
								upgradingStructure.StructureTemplate.Name.ToLocalizedString(),
								upgradingStructure.CurrentLevel.Level + 1
							),
							upgradingStructure.EndUpgradeTime - serverModel.UTCTime.Value
						);
					}
				}

				if (serverModel.SeasonRemainingTime.Value > 0)
				{
					notificationManager.ScheduleNotification(
						"RC_NOTIF_TITLE_001".ToLocalizedString(),
						"RC_NOTIF_TEXT_001".ToLocalizedString(),
						serverModel.SeasonRemainingTime.Value
					);
				}
			}
			// The come-back reminder depends only on game configs, so it is scheduled even when
			// the server model is not initialised.
			if (gameDataModel.IsInit)
			{
				notificationManager.ScheduleNotification(
					"RC_NOTIF_TITLE_005".ToLocalizedString(),
					"RC_NOTIF_TEXT_005".ToLocalizedString(),
					gameDataModel.GameConfigs.ComeBackNotificationDelay
				);
			}
		}

		private IEnumerator RestoreBadConnectionCheck()
		{
			coroutineRunning = true;
			
			// Waits a frame at a time until five seconds pass or GameSparks reports availability,
			// whichever comes first.
			while(restoreConnectionTimer > 0f && !GS.Available)
			{
				yield return null;
				restoreConnectionTimer -= Time.deltaTime;
			}

			// Failures are shown again only if the app is still focused; otherwise the flag stays
			// set from the focus-loss path.
			if (_isFocused)
			{
			    BadConnectionManager.Instance.IgnoreConnectionFailure = false;
			}
			
			coroutineRunning = false;
		}
    }
}
