/*
 * Runs a data-driven tutorial made of an ordered list of steps, where each step pairs a trigger
 * with an action. Outside code reports events through OnTutorialSignal and the building and
 * artillery handlers. When the current step's trigger matches, TriggerCurrentAction performs that
 * step's action, shows popups, sets the pause state and arms waitForDismiss. Many actions start
 * coroutines that wait for a click, an animation, a camera pan, a timer or a server time. These
 * then call OnTutorialDismiss, which advances CurrentStepIndex once the step's minimum duration
 * has passed and chains into the next step through the Sequence trigger. Nothing happens until
 * ReceiveTutorialVO supplies the data, and progress is sent out through updateUserFTUECommand.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zendenor;
using Zendenor.Heimdall;
using DG.Tweening;
using UnityEngine;
using Zenject;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.AI;

namespace BriroTia
{
	/// <summary>
	/// A plain class rather than a component, so every coroutine it needs is started on
	/// CoroutineHelper.Instance.
	/// </summary>
	public class TutorialManager
	{
		/// <summary>
		/// These fields are filled by Zenject field injection after the object is constructed.
		/// </summary>
		[Inject]
		private ServerModel serverModel;
		[Inject]
		private BattleModel battleModel;
		[Inject]
		private AudioManager audioManager;
		[Inject]
		private LoadSceneCommand loadSceneCommand;
		[Inject]
		private TutorialPopupManager tutorialPopupManager;
		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;
		[Inject]
		private UISignal.UpdateNotification UpdateNotificationTrigger;
		[Inject]
		private UpdateUserFTUECommand updateUserFTUECommand;
		[Inject]
		private ServerSignal.SeasonEndSignal seasonEndSignal;
		[Inject]
		private IAnalyticsManager analyticsManager;
		[Inject]
		private TutorialSignal.OnProgressChange onProgressChange;
		[Inject]
		private TutorialSignal.OnTutorialComplete onTutorialComplete;
		[Inject]
		private PlayerModel playerModel;
		[Inject]
		private ShowDestroyedColonyCommand showDestroyedColonyCommand;

		// during battle
		public bool ShowBattleTime { get; set; }
		// during battle when tutorial is active
		public bool ShowShieldTime { get; set; }

		/// <summary>
		/// Null until ReceiveTutorialVO is called, and set back to null by ByPassCurrentTutorial;
		/// the public entry points check it before touching steps.
		/// </summary>
		private TutorialVO tutorialVO;

		/// <summary>
		/// Stays true until the first TriggerCurrentAction; OnTutorialSignal uses it to skip saving
		/// when it resumes at a save-point step on the very first trigger.
		/// </summary>
		private bool isFirstTrigger = true;
		/// <summary>
		/// Armed at the end of TriggerCurrentAction and cleared when the step advances, so a second
		/// dismiss for the same step cannot skip the next one.
		/// </summary>
		private bool waitForDismiss;
		/// <summary>
		/// Realtime timestamp of the last TriggerCurrentAction. Because it uses unscaled time, it
		/// keeps counting while the game is paused with timeScale 0.
		/// </summary>
		private float minStepTimer;

		// Cameras
		private bool isPanCompleted;
		/// <summary>
		/// Created by PlayGameIntroStart and played a second time, then destroyed, by
		/// PlayGameIntroEnd.
		/// </summary>
		private Animation introAnim;
		/// <summary>
		/// Seconds left in the ClockCountdown step, read by SetClockText; zero or below means no
		/// countdown is showing.
		/// </summary>
		private float countDownTimer;

		/// <summary>
		/// The index is clamped into range, so after the last step is dismissed the last step is
		/// still returned. For example, with 4 steps and an index of 4, this returns Steps[3].
		/// Callers that must not re-run a finished step compare the index with Steps.Count first.
		/// </summary>
		private TutorialStepVO CurrentStep
		{
			get { return tutorialVO.Steps[Mathf.Clamp(tutorialVO.CurrentStepIndex, 0, tutorialVO.Steps.Count - 1)]; }
		}

		#region Tutorial Actions

		/// <summary>
		/// A positive countdown shows as a rounded-up whole number, so 2.3 seconds left shows "3".
		/// Otherwise the localized fake-cycle text is shown. The text is made red in both cases.
		/// </summary>
		public void SetClockText(RagnaUIText clockText)
		{
			if (countDownTimer > 0)
			{
				clockText.text = Mathf.CeilToInt(countDownTimer).ToString();
			}
			else
			{
				clockText.text = Language.Get(tutorialVO.FakeCycleDisplayLocKey);
			}

			clockText.color = Color.red;
		}

		/// <summary>
		/// Uses scaled Time.deltaTime, so the countdown stands still while the step pauses the
		/// game. It dismisses the step when the count reaches zero, starting from MinStepsDuration,
		/// so the duration check in OnTutorialDismiss normally passes.
		/// </summary>
		private IEnumerator WaitClockCountdown()
		{
			countDownTimer = CurrentStep.MinStepsDuration;
			while (countDownTimer > 0)
			{
				yield return null;
				countDownTimer -= Time.deltaTime;
			}

			OnTutorialDismiss();
		}

		/// <summary>
		/// Returns false as soon as the last step becomes current, not only after it is passed.
		/// With 10 steps, index 9 already returns false.
		/// </summary>
		public bool IsTutorialInProgress()
		{
			return tutorialVO != null && tutorialVO.CurrentStepIndex < tutorialVO.Steps.Count - 1;
		}

		/// <summary>
		/// Unlike IsTutorialInProgress, this stays true while the last step is current, and it
		/// needs both the display flag and a localization key.
		/// </summary>
		public bool ShouldDisplayFakeCycle()
		{
			return tutorialVO != null &&
					tutorialVO.CurrentStepIndex < tutorialVO.Steps.Count &&
					tutorialVO.ShowFakeCycleDisplay &&
					!string.IsNullOrEmpty(tutorialVO.FakeCycleDisplayLocKey);
		}

		/// <summary>
		/// Only replaces the step data; timers, flags and the pause state are left as they are.
		/// </summary>
		public void ReceiveTutorialVO(TutorialVO tutorialVO)
		{
			this.tutorialVO = tutorialVO;
		}

		/// <summary>
		/// The range check comes before CurrentStep because the clamp would otherwise keep matching
		/// the last step after the tutorial has ended.
		/// </summary>
		private bool EvaluateTrigger(TutorialTriggerType trigger)
		{
			return tutorialVO != null && tutorialVO.CurrentStepIndex < tutorialVO.Steps.Count && CurrentStep.Trigger == trigger;
		}

		/// <summary>
		/// Jumps the camera to one end of the mothership view, holds for one scaled second, then
		/// flies to the other end over duration, which is the step's MinStepsDuration. The hold and
		/// the flight together take longer than the minimum, so the final dismiss is not refused.
		/// Completion is detected through the MovementFinished event, not by polling the camera.
		/// </summary>
		private IEnumerator PanMothershipAndWait(bool toTop, float duration)
		{
			CameraController cameraController = Object.FindObjectOfType<CameraController>();

			yield return null;

			cameraController.enabled = true;

			if (toTop)
			{
				cameraController.SetPosition(new Vector2(-210f, -3f));
			}
			else
			{
				cameraController.SetPosition(new Vector2(-210f, 8f));
			}

			yield return new WaitForSeconds(1f);

			// The flag is reset before subscribing so a true value left over from an earlier pan
			// cannot end this wait at once.
			isPanCompleted = false;
			cameraController.MovementFinished += Camera_OnMovementCompleted;

			if (toTop)
			{
				cameraController.FlyTo(new Vector3(-210f, 0f, 8f), duration, 0, Ease.Unset, true);
			}
			else
			{
				cameraController.FlyTo(new Vector3(-210f, 0f, -3f), duration, 0, Ease.Unset, true);
			}

			EventSystem eventSystem = EventSystem.current;

			while (!isPanCompleted)
			{
				yield return null;
			}

			// The EventSystem is re-enabled here although this coroutine never disables it, which
			// undoes any disabling done by an earlier step.
			eventSystem.enabled = true;

			OnTutorialDismiss();
		}

		/// <summary>
		/// Places the ship 20 units back on local Z and stops the patrolling minions. It then
		/// tweens the ship and the minion root to z = 0 together over duration, waits for the ship
		/// to arrive, restarts the minions, restores input and dismisses the step.
		/// </summary>
		private IEnumerator MoveMothershipAndWait(float duration)
		{
			audioManager.PlaySound(AudioList.SpaceshipLeavingCutscene);

			CameraController cameraController = Object.FindObjectOfType<CameraController>();
			cameraController.enabled = true;

			MothershipComponent mothership = Object.FindObjectOfType<MothershipComponent>();
			mothership.transform.localPosition = Vector3.back * 20f;

			MothershipPanel mothershipPanel = Object.FindObjectOfType<MothershipPanel>();
			// Each minion's NavMeshAgent is switched off and its state machine told to stop so it
			// stays still while its parent is tweened; the same steps are reversed after the move.
			foreach (Transform t in mothershipPanel.PatrollingMinionRoot)
			{
				FSMMonoController minionAI = t.GetComponent<FSMMonoController>();
				if (minionAI != null)
				{
					minionAI.GetComponent<NavMeshAgent>().enabled = false;
					minionAI.SendEvent((int)MinionInputEvent.Stop);
				}
			}

			// The minion root is put at the ship's offset so both objects travel the same path and
			// arrive together.
			mothershipPanel.PatrollingMinionRoot.transform.localPosition = mothership.transform.localPosition;

			yield return null;

			cameraController.SetPosition(new Vector2(-210f, 8f));

			EventSystem eventSystem = EventSystem.current;
			// UI input is blocked for the whole move and given back just before the dismiss.
			eventSystem.enabled = false;

			yield return null;

			mothership.transform.DOLocalMoveZ(0, duration);
			mothershipPanel.PatrollingMinionRoot.transform.DOLocalMoveZ(0, duration);

			// Polls the ship rather than the tween; the tween finishes at exactly 0, which ends
			// the loop.
			while (mothership.transform.localPosition.z < 0)
			{
				yield return null;
			}

			foreach (Transform t in mothershipPanel.PatrollingMinionRoot)
			{
				FSMMonoController minionAI = t.GetComponent<FSMMonoController>();
				if (minionAI != null)
				{
					minionAI.GetComponent<NavMeshAgent>().enabled = true;
					minionAI.SendEvent((int)MinionInputEvent.StartPatrolling);
				}
			}

			eventSystem.enabled = true;

			OnTutorialDismiss();
		}

		/// <summary>
		/// Works like MoveMothershipAndWait in the other direction. The ship and its minions tween
		/// from where they are to local z = 37.5 over a fixed 5 seconds with ease-in-out, and the
		/// wait ends when the ship reaches that value.
		/// </summary>
		private IEnumerator MoveMothershipOutScreen()
		{
			audioManager.PlaySound(AudioList.SpaceshipLeavingCutscene);

			CameraController cameraController = Object.FindObjectOfType<CameraController>();

			MothershipComponent mothership = Object.FindObjectOfType<MothershipComponent>();
			MothershipPanel mothershipPanel = Object.FindObjectOfType<MothershipPanel>();

			foreach (Transform t in mothershipPanel.PatrollingMinionRoot)
			{
				FSMMonoController minionAI = t.GetComponent<FSMMonoController>();
				if (minionAI != null)
				{
					minionAI.GetComponent<NavMeshAgent>().enabled = false;
					minionAI.SendEvent((int)MinionInputEvent.Stop);
				}
			}

			EventSystem eventSystem = EventSystem.current;

			eventSystem.enabled = false;

			yield return null;

			mothership.transform.DOLocalMoveZ(37.5f, 5f).SetEase(Ease.InOutQuad);
			mothershipPanel.PatrollingMinionRoot.transform.DOLocalMoveZ(37.5f, 5f).SetEase(Ease.InOutQuad);

			while (mothership.transform.localPosition.z < 37.5f)
			{
				yield return null;
			}

			foreach (Transform t in mothershipPanel.PatrollingMinionRoot)
			{
				FSMMonoController minionAI = t.GetComponent<FSMMonoController>();
				if (minionAI != null)
				{
					minionAI.GetComponent<NavMeshAgent>().enabled = true;
					minionAI.SendEvent((int)MinionInputEvent.StartPatrolling);
				}
			}
			eventSystem.enabled = true;

			OnTutorialDismiss();
		}

		/// <summary>
		/// The bottom end is the z of the first spawn point of the user map, so the map needs at
		/// least one spawn point, and the top end is fixed. With toTop true and a spawn z of 4, the
		/// camera starts at 4 and flies to 28 over 5 seconds. The wait and the dismiss follow the
		/// same pattern as PanMothershipAndWait.
		/// </summary>
		private IEnumerator ColonyPan(bool toTop)
		{
			CameraController cameraController = Object.FindObjectOfType<CameraController>();
			ColonyPanel colonyPanel = Object.FindObjectOfType<ColonyPanel>();
			float bottomY = colonyPanel.MapModel.UserMap.SpawnPoints[0].z;
			float topY = 28f;
			yield return null;

			cameraController.SetPosition(new Vector2(0,toTop ? bottomY : topY));

			yield return new WaitForSeconds(1f);

			isPanCompleted = false;

			cameraController.MovementFinished += Camera_OnMovementCompleted;

			cameraController.FlyTo(new Vector3(0, 0, toTop ? topY : bottomY), 5f, 0, Ease.Unset, true);

			EventSystem eventSystem = EventSystem.current;

			while (!isPanCompleted)
			{
				yield return null;
			}

			eventSystem.enabled = true;

			OnTutorialDismiss();
		}

		/// <summary>
		/// Works only in debug mode. It saves Steps.Count as the progress, one past the last index,
		/// hides all tutorial UI, fires the season-end signal with false, and drops the data so
		/// later signals do nothing.
		/// </summary>
		public void ByPassCurrentTutorial()
		{
			if (serverModel.IsDebug && tutorialVO != null)
			{
				updateUserFTUECommand.Fire(new UpdateUserFTUERequestVO(tutorialVO.Steps.Count));
				EndTutorial();
				seasonEndSignal.Fire(false);
				tutorialVO = null;
			}
		}

		/// <summary>
		/// Unsubscribes itself first, so each subscription made by a pan coroutine reacts to one
		/// movement only.
		/// </summary>
		private void Camera_OnMovementCompleted()
		{
			CameraController cameraController = Object.FindObjectOfType<CameraController>();
			cameraController.MovementFinished -= Camera_OnMovementCompleted;
			isPanCompleted = true;
		}

		/// <summary>
		/// Blocks UI input, then shows a finger and a map highlight at the given world point. The
		/// arrow is re-projected every frame so it follows the point while the camera moves. A
		/// press counts only once MinStepsDuration has passed since the step began, and only if it
		/// hits the highlight object itself.
		/// </summary>
		private IEnumerator WaitForClickOnMap(Vector3 coordinate)
		{
			Camera mainCamera = Camera.main;

			EventSystem eventSystem = EventSystem.current;
			eventSystem.enabled = false;

			tutorialPopupManager.ShowFinger(mainCamera.WorldToScreenPoint(coordinate), false);
			tutorialPopupManager.ShowMapHighlight(coordinate);

			while (true)
			{
				yield return null;

				tutorialPopupManager.UpdateArrow(mainCamera.WorldToScreenPoint(coordinate));

				float timeSinceStepStart = Time.realtimeSinceStartup - minStepTimer;
				if (Input.GetMouseButtonDown(0) && timeSinceStepStart > CurrentStep.MinStepsDuration)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					// Builds a single-layer mask from the layer index, so layer 8 gives 256, and
					// only colliders on that layer can be hit.
					int layerMask = 1 << LayerMask.NameToLayer("Tutorial");
					if (Physics.Raycast(ray.origin, ray.direction, out hit, float.MaxValue, layerMask))
					{
						if (hit.collider.gameObject == tutorialPopupManager.MapPointHighlight)
						{
							BattleMediator battleMediator = BattleMediator.Instance;
							HeroesController heroesController = battleMediator.HeroesController;
							// The hit point is passed on as a normal map click so the battle still
							// reacts to the tap.
							battleMediator.OnMapClick(hit.point);
							break;
						}
					}
				}
			}

			// The step is dismissed first. After one scaled second, input returns and
			// OnReachMapPoint is raised so a following step keyed to that trigger can fire.
			OnTutorialDismiss();
			yield return new WaitForSeconds(1f);

			eventSystem.enabled = true;
			OnTutorialSignal(TutorialTriggerType.OnReachMapPoint);
		}

		/// <summary>
		/// Return the stats override depending if there is one or not
		/// </summary>
		internal float GetStatsOverride(StatsOverrideType statsOverrideType, StatsOverrideField field, int id, float originalValue)
		{
			// Searches the overrides in list order and uses the first one whose Id and Type match.
			// A PveMapId of -1 accepts every override. An override with a null or empty BattleId
			// list applies to every battle, and otherwise its list must contain the map id. For
			// example, map 3 matches BattleId [1, 3] but not [1, 2]. Without a battle instance, a
			// match, or a handled field, the original value is returned.
			if (BattleMediator.Instance != null)
			{
				int battleId = BattleMediator.Instance.BattleVO.PveMapId;

				// Copies the overrides into a new list on every call before searching.
				StatsOverrideVO vo = tutorialVO.StatsOverrides.ToList().Find(s => { return s.Id == id && s.Type == statsOverrideType &&
				               (battleId == -1 || s.BattleId == null || s.BattleId.Count == 0 || s.BattleId.Contains(battleId)); });
				if (vo != null)
				{
					switch (field)
					{
						case StatsOverrideField.AttackValue:
							return vo.AttackValue;
						case StatsOverrideField.Health:
							return vo.Health;
					}	
				}
			}
			return originalValue;
		}

		/// <summary>
		/// Accepts only presses made after MinStepsDuration that hit the ClickableObject layer. A
		/// hit on a TutorialBuilding with the same slot id is sent on as a battle map click.
		/// Otherwise, a hit on a TutorialStructure with the same tag is sent to the
		/// MothershipPanel. Any other press is ignored and the wait goes on.
		/// </summary>
		private IEnumerator WaitForClickOnBuilding(int slotId, string targetTag)
		{
			Camera mainCamera = Camera.main;

			EventSystem eventSystem = EventSystem.current;
			eventSystem.enabled = false;

			while (true)
			{
				yield return null;

				float timeSinceStepStart = Time.realtimeSinceStartup - minStepTimer;
				if (Input.GetMouseButtonDown(0) && timeSinceStepStart > CurrentStep.MinStepsDuration)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					int layerMask = 1 << LayerMask.NameToLayer("ClickableObject");
					if (Physics.Raycast(ray.origin, ray.direction, out hit, float.MaxValue, layerMask))
					{
						TutorialBuilding tutorialBuilding = hit.collider.gameObject.GetComponentInParent<TutorialBuilding>();
						if (tutorialBuilding != null && tutorialBuilding.SlotId == slotId)
						{
							BattleMediator battleMediator = BattleMediator.Instance;
							battleMediator.OnMapClick(hit.point);
							break;
						}

						TutorialStructure tutorialStructure = hit.collider.gameObject.GetComponentInParent<TutorialStructure>();
						if (tutorialStructure != null && tutorialStructure.Tag == targetTag)
						{
							MothershipPanel mPanel =  Object.FindObjectOfType<MothershipPanel>();
							if (mPanel != null)
							{
								mPanel.OnClick(hit.point);
							}

							break;
						}
					}
				}
			}

			eventSystem.enabled = true;
			OnTutorialDismiss();
		}

		/// <summary>
		/// Blocks the EventSystem and the camera's UI clicks so only this element can respond. It
		/// then watches for a button release inside the element's rectangle after MinStepsDuration.
		/// The Button's onClick is invoked by hand because the EventSystem is off. If the object
		/// has no RectTransform, no wait happens and only the dismiss runs.
		/// </summary>
		private IEnumerator WaitForClickOnUI(GameObject uiElement, bool autoDismiss = true, bool turnFinger = false)
		{
			RectTransform rectTransform = uiElement.GetComponent<RectTransform>();

			if (rectTransform != null)
			{
				EventSystem eventSystem = EventSystem.current;
				CameraController ccTarget = Object.FindObjectOfType<CameraController>();

				if(ccTarget != null)
				{
					ccTarget.LockUIClick = true;
				}
				
				eventSystem.enabled = false;


				tutorialPopupManager.ShowFinger(uiElement.transform.position, turnFinger);

				while (true)
				{
					// The finger is moved each frame before yielding, so it follows an element
					// that animates or scrolls.
					tutorialPopupManager.UpdateFinger(uiElement.transform.position);

					yield return null;

					float timeSinceStepStart = Time.realtimeSinceStartup - minStepTimer;
					if (Input.GetMouseButtonUp(0) && timeSinceStepStart > CurrentStep.MinStepsDuration &&
						RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition))
					{
						Button btn = uiElement.GetComponent<Button>();
						if (btn != null)
						{
							btn.onClick.Invoke();
						}

						break;
					}
				}

				tutorialPopupManager.HideFinger();

				eventSystem.enabled = true;

				if(ccTarget != null)
				{
					ccTarget.LockUIClick = false;
				}
			}

			if (autoDismiss)
			{
				OnTutorialDismiss();
			}
		}

		/// <summary>
		/// Plays the second clip on the intro object created by PlayGameIntroStart, waits for it to
		/// finish and destroys that object. If the start step never ran, it dismisses at once.
		/// </summary>
		private IEnumerator PlayGameIntroEnd()
		{
			if (introAnim != null)
			{
				introAnim.Play("GameIntroPart2");
				while (introAnim.isPlaying)
				{
					yield return null;
				}

				Object.Destroy(introAnim.gameObject);
			}

			OnTutorialDismiss();
		}

		/// <summary>
		/// Spawns the intro prefab, keeps its Animation for PlayGameIntroEnd, and dismisses when
		/// the first clip stops playing.
		/// </summary>
		private IEnumerator PlayGameIntroStart()
		{
			GameObject intro = Object.Instantiate(tutorialPopupManager.GameIntroPrefab);
			introAnim = intro.GetComponent<Animation>();
			introAnim.Play("GameIntroPart1");

			while (introAnim.isPlaying)
			{
				yield return null;
			}

			OnTutorialDismiss();
		}

		/// <summary>
		/// Saves the EventSystem's enabled state and puts it back at the end instead of forcing it
		/// on. It waits first for the structure's EndUpgradeTime to become non-zero, meaning an
		/// upgrade has been scheduled, and then for the server's UTC time to reach it.
		/// </summary>
		private IEnumerator WaitForStructureUpgrade()
		{
			EventSystem eventSystem = EventSystem.current;
			bool isEventEnable = eventSystem.enabled;
			eventSystem.enabled = false;

			yield return null;

			GameObject uiObject = FindUIElementWithTag("MothershipPanel");
			MothershipPanel mothershipPanel =  uiObject.GetComponent<MothershipPanel>();

			MothershipStructureLevelVO campLevel = mothershipPanel.MothershipModel.Get(CurrentStep.ActionResourceId);

			while (Mathf.Approximately(campLevel.EndUpgradeTime, 0))
			{
				yield return null;
				// The level is fetched again each frame because the model may hold a new value
				// once the upgrade request is answered.
				campLevel = mothershipPanel.MothershipModel.Get(CurrentStep.ActionResourceId);
			}

			// For example, an end time of 1000 with a server time of 990 leaves 10, and the loop
			// below runs until the server time reaches 1000.
			int remainingTime = campLevel.EndUpgradeTime - mothershipPanel.ServerModel.UTCTime.Value;

			while (remainingTime > 0)
			{
				yield return null;
				remainingTime = campLevel.EndUpgradeTime - mothershipPanel.ServerModel.UTCTime.Value;
			}

			eventSystem.enabled = isEventEnable;
			OnTutorialDismiss();
		}

		/// <summary>
		/// Finds the crate list item by the step's TargetTag. When the crate has reward data, it
		/// waits for an opening end time to be set, then polls GetRemainingTime until it reaches
		/// zero, and restores the earlier input state before dismissing.
		/// </summary>
		private IEnumerator WaitForCrate()
		{

			EventSystem eventSystem = EventSystem.current;
			bool isEventEnable = eventSystem.enabled;
			eventSystem.enabled = false;

			yield return null;

			GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

			RewardListItem crateItem =  uiObject.GetComponent<RewardListItem>();

			if(crateItem.Vo.RewardData != null)
			{
				while (Mathf.Approximately(crateItem.Vo.EndOpeningTime, 0))
				{
					yield return null;
				}
			}

			float remainingTime = crateItem.GetRemainingTime();

			while (remainingTime > 0)
			{
				yield return null;
				remainingTime = crateItem.GetRemainingTime();
			}

			eventSystem.enabled = isEventEnable;
			OnTutorialDismiss();
		}

		/// <summary>
		/// A watcher that runs beside the step sequence for the rest of the battle;
		/// OnTutorialDismiss starts it. Each frame it points the arrow at the skill button if the
		/// selected hero's skill is ready and its offensive component is playing. Otherwise it
		/// points at the button of the first other hero whose skill is ready, and if neither
		/// applies it hides the arrow.
		/// </summary>
		private IEnumerator WhileHeroSwitchReady(TutorialStepVO stepVO)
		{
			HeroesController heroesController = BattleMediator.Instance.HeroesController;
			BattleHudMediator battleHudMediator = BattleMediator.Instance.BattleHudMediator;
			BattleMediator battleMediator = BattleMediator.Instance;
			GameObject highlightedObject = null;

			UnitAI startingHero = heroesController.SelectedHero;
			GameObject skillButton = FindUIElementWithTag("SkillButton");
			
			while (!battleMediator.IsGameRunning)
			{
				yield return null;
			}

			while (battleMediator.IsGameRunning)
			{
				bool shouldStopHighlight = true;

				ISkillComponent skillComp = heroesController.SelectedHero.GetCachedItemComponent<ISkillComponent>();
				IOffensiveComponent offensiveComponent = heroesController.SelectedHero.GetCachedItemComponent<IOffensiveComponent>();
				
				// A SkillReadiness of about 0 is treated as ready.
				if (Mathf.Approximately(skillComp.SkillReadiness, 0))
				{
					// Highlight current button if skill ready
					if (offensiveComponent.IsPlaying)
					{
						shouldStopHighlight = false;
						// The arrow is only moved when the target changes, so ShowArrow is not
						// called again every frame for the same button.
						if (highlightedObject != skillButton)
						{
							highlightedObject = skillButton;
							HighlightUI(highlightedObject, false);
						}
					}
				}
				else
				{
					// Loop through available characters
					foreach (UnitAI unit in heroesController.Units)
					{
						if (unit != heroesController.SelectedHero)
						{
							skillComp = unit.GetCachedItemComponent<ISkillComponent>();

							bool skillReady = Mathf.Approximately(skillComp.SkillReadiness, 0);
							if (skillReady)
							{
								shouldStopHighlight = false;
								if (highlightedObject != battleHudMediator.heroButtonDict[unit].gameObject)
								{
									highlightedObject = battleHudMediator.heroButtonDict[unit].gameObject;
									HighlightUI(highlightedObject, false);
								}

								break;
							}
						}
					}		
				}	
				
				if (shouldStopHighlight)
				{
					StopHighlight();
					highlightedObject = null;
				}
	
				yield return null;
			}

			StopHighlight();
		}

		/// <summary>
		/// Highlight button while skill is ready.
		/// Used in during the tutorial
		/// </summary>
		private IEnumerator HighlightUIWhileSkillReady(TutorialStepVO stepVO)
		{
			BattleMediator battleMediator = BattleMediator.Instance;
			while (!battleMediator.IsGameRunning)
			{
				yield return null;
			}

			HeroesController heroesController = BattleMediator.Instance.HeroesController;
			ISkillComponent skillComp = heroesController.SelectedHero.GetCachedItemComponent<ISkillComponent>();
			IOffensiveComponent offensiveComponent = heroesController.SelectedHero.GetCachedItemComponent<IOffensiveComponent>();

			// Find targetted button
			GameObject skillButton = FindUIElementWithTag(stepVO.TargetTag);

			bool isActive = false;

			while (battleMediator.IsGameRunning)
			{
				bool skillReady = Mathf.Approximately(skillComp.SkillReadiness, 0) && offensiveComponent.IsPlaying;

				if (skillReady != isActive)
				{
					isActive = skillReady;
					if (skillReady)
					{
						skillButton.SetActive(true);
						HighlightUI(skillButton, false);
					}
					else
					{
						StopHighlight();
					}
				}

				yield return null;
			}

			StopHighlight();
		}

		/// <summary>
		/// Waits for the battle to start, spawns a bobbing arrow, then keeps it over the nearest
		/// building in front of the selected hero on the z axis. With the hero at z 10 and
		/// buildings at 8, 15 and 30, the arrow goes to the one at 15. When no building lies ahead,
		/// the arrow is hidden and the coroutine ends.
		/// </summary>
		private IEnumerator ShowNextBuilding()
		{
			BattleMediator battleMediator = BattleMediator.Instance;
			while(!battleMediator.IsGameRunning)
			{
				yield return null;
			}

			GameObject arrow = Object.Instantiate(tutorialPopupManager.ArrowPrefab);
			// Only the child bobs, with an endless yoyo loop, so the parent can be moved to each
			// building without disturbing the tween.
			arrow.transform.GetChild(0).DOLocalMoveY(1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
			yield return null;

			BuildingAI selectedBuilding = null;

			while (battleMediator.IsGameRunning)
			{
				float heroZ = battleMediator.HeroesController.SelectedHero.transform.position.z;
				float distance = float.MaxValue;
				BuildingAI nearestBuilding = null;

				foreach (BuildingAI building in battleMediator.Buildings)
				{
					float buildingDistance = building.transform.position.z - heroZ;

					if (buildingDistance > 0 && buildingDistance < distance)
					{
						distance = buildingDistance;
						nearestBuilding = building;
					}
				}

				if (nearestBuilding == null)
				{
					arrow.gameObject.SetActive(false);
					yield break;
				}

				// Idempotent
				if (nearestBuilding != selectedBuilding && nearestBuilding.BuildingVO.BuildingTemplate.IsSelectableInBattle)
				{
					selectedBuilding = nearestBuilding;
					arrow.transform.position = selectedBuilding.SkillEffectAnchor.position;
				}

				yield return null;
			}
		}

		#endregion

		#region Util

		private void HighlightUI(GameObject uiElement, bool isForcedToPress)
		{
			tutorialPopupManager.ShowArrow(uiElement.transform.position);
		}

		/// <summary>
		/// Hides only the arrow and finger; popups and map or building highlights stay up.
		/// </summary>
		private void StopHighlight()
		{
			tutorialPopupManager.HideArrow();
			tutorialPopupManager.HideFinger();
		}

		/// <summary>
		/// Rewinds past every step triggered by Sequence, back to the step that started the chain,
		/// so the whole chain can run again on that trigger. For example, from index 5 with steps 5
		/// and 4 on Sequence and step 3 on OnMainMenuReady, the index ends at 3. It does not go
		/// below 0.
		/// </summary>
		private void CancelSequence()
		{
			while (tutorialVO.CurrentStepIndex > 0 && CurrentStep.Trigger == TutorialTriggerType.Sequence)
			{
				tutorialVO.CurrentStepIndex--;
			}
		}

		#endregion

		#region Action VOs

		/// <summary>
		/// Performs the current step's action. Actions that need a UI element that cannot be found
		/// rewind the sequence and return early, without touching the popup, the pause or
		/// waitForDismiss. Coroutine actions end by calling OnTutorialDismiss.
		/// </summary>
		private void TriggerCurrentAction()
		{
			Debug.Log("Execute tutorial step : " + CurrentStep.Id);

			// Tutorial Steps
			if (tutorialVO.CurrentStepIndex == 0)
			{
				analyticsManager.LogEvent("Tutorial_Start", string.Empty, -1, tutorialVO.Id.ToString());
			}
			else if (tutorialVO.CurrentStepIndex == tutorialVO.Steps.Count - 1)
			{
				onTutorialComplete.Fire();
				// End
				analyticsManager.LogEvent("Tutorial_Complete", string.Empty, -1, tutorialVO.Id.ToString());
				playerModel.UpdateFirstTimeOfferTime();
			}
			else if (CurrentStep.LogAnalytics)
			{
				// Track steps which required it
				string action = "Tutorial_Next";
				string stepId = CurrentStep.Id;
				string tutorialId = tutorialVO.Id.ToString();
				analyticsManager.LogEvent(action, stepId, -1, tutorialId);
			}

			isFirstTrigger = false;

			// Every minimum-duration check in the click waits and in OnTutorialDismiss measures
			// from this timestamp.
			minStepTimer = Time.realtimeSinceStartup;

			StopHighlight();

			// Only the ShowPopup action sets a popup size, so no other action shows a popup here.
			Popup popupSize = Popup.None;

			switch (CurrentStep.Action)
			{
				case TutorialActionType.ForceStartPveMap:
				{
					// The battle settings are written before the scene load so the Combat scene
					// starts the requested campaign map, and the screen is blocked during the
					// load.
					battleModel.IsActive = true;
					battleModel.RequestedPVE = CurrentStep.ActionResourceId;
					battleModel.BattleMode = BattleMode.Campaign;
					blockScreenSignal.Fire(true);
					loadSceneCommand.Fire("Combat");
					break;
				}
				case TutorialActionType.ShowPopup:
				{
					popupSize = Popup.Small;
					break;
				}
				case TutorialActionType.ForceClickOnUI:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					CoroutineHelper.Instance.StartCoroutine(WaitForClickOnUI(uiObject));
					break;
				}
				case TutorialActionType.ForceClickOnBuilding:
				{
					// The building is highlighted before the wait begins, because
					// WaitForClickOnBuilding shows no finger of its own.
					tutorialPopupManager.HighlightBuilding(CurrentStep.ActionResourceId, CurrentStep.TargetTag);
					CoroutineHelper.Instance.StartCoroutine(WaitForClickOnBuilding(CurrentStep.ActionResourceId, CurrentStep.TargetTag));
					break;
				}
				
			
				// NOT USED ANYMORE
				case TutorialActionType.AddHeroToTeam:
				{
					break;
				}
				case TutorialActionType.ForceMenuTab:
				{
					
					break;
				}
				case TutorialActionType.EndTutorialCycle:
				{
					break;
				}
				case TutorialActionType.HideUIElement:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject != null)
					{
						// The element's extra objects are hidden before the element itself is
						// turned off.
						ShowHideElements hideComponent = uiObject.GetComponent<ShowHideElements>();
						if (hideComponent != null)
						{
							hideComponent.HideObjects();
						}

						uiObject.SetActive(false);
					}
					else
					{
						CancelSequence();
						return;
					}
					break;
				}
				case TutorialActionType.ShowUIElement:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject != null)
					{
						ShowHideElements showComponent = uiObject.GetComponent<ShowHideElements>();
						if (showComponent != null)
						{
							showComponent.ShowObjects();
						}

						uiObject.SetActive(true);
					}
					else
					{
						CancelSequence();
						return;
					}
					break;
				}
				case TutorialActionType.LockInput:
				{
					LockPlayerInput(true);
					break;
				}
				case TutorialActionType.UnlockInput:
				{
					LockPlayerInput(false);
					break;
				}
				case TutorialActionType.SaveTutorialProgression:
				{
					SaveProgression();
					break;
				}
				case TutorialActionType.HighlightUIElement:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						CancelSequence();
						return;
					}

					HighlightUI(uiObject, true);
					break;
				}
				case TutorialActionType.LockMovement:
				{
					// Stops the selected hero and turns off its automatic behaviour and target; it
					// checks the controller for null but reads BattleMediator.Instance without a
					// check.
					HeroesController heroesController = BattleMediator.Instance.HeroesController;
					if (heroesController != null)
					{
						heroesController.StopSelectedHero(false);
						heroesController.SelectedHero.IsAIAutoPassiveActivated = false;
						heroesController.SelectedHero.IsAutoActivate = false;
						heroesController.SelectedHero.SetCurrentTarget(null);
					}
					break;
				}
				case TutorialActionType.UnlockMovement:{
					break;
				}
				case TutorialActionType.PlayerNameInput:
				{
					tutorialPopupManager.ShowInputName(CurrentStep);
					break;
				}
				case TutorialActionType.FakeCycleEnd:
				{
					// The index moves past this step before saving, so the saved progress resumes
					// after it. The popup, pause and Immediate checks below then read the
					// following step.
					tutorialVO.CurrentStepIndex++;
					SaveProgression();
					// Forcefully end cycle
					seasonEndSignal.Fire(false);
					break;
				}
				case TutorialActionType.SetFakeCycleDisplay:
				{
					break;
				}
				case TutorialActionType.DisableButton:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						CancelSequence();
						return;
					}

					Button button = uiObject.GetComponent<Button>();
					if (button != null)
					{
						button.interactable = false;
						UpdateNotificationTrigger.Fire();
					}
					break;
				}
				case TutorialActionType.EnableButton:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						CancelSequence();
						return;
					}

					Button button = uiObject.GetComponent<Button>();
					if (button != null)
					{
						button.interactable = true;
						UpdateNotificationTrigger.Fire();
					}
					break;
				}
				case TutorialActionType.ForceClickOnMap:
				{
					CoroutineHelper.Instance.StartCoroutine(WaitForClickOnMap(CurrentStep.MapCoordinate));
					break;
				}
				case TutorialActionType.PanMothershipPanelToBottom:
				{
					CoroutineHelper.Instance.StartCoroutine(PanMothershipAndWait(false, CurrentStep.MinStepsDuration));
					break;
				}
				case TutorialActionType.PanMothershipPanelToTop:
				{
					CoroutineHelper.Instance.StartCoroutine(PanMothershipAndWait(true, CurrentStep.MinStepsDuration));
					break;
				}
				case TutorialActionType.MoveMothershipAndWait:
				{
					CoroutineHelper.Instance.StartCoroutine(MoveMothershipAndWait(CurrentStep.MinStepsDuration));
					break;
				}
				case TutorialActionType.PanColony:
				{
					CoroutineHelper.Instance.StartCoroutine(ColonyPan(true));
					break;
				}
				case TutorialActionType.ShowCC:
				{
					CameraController cameraController = Object.FindObjectOfType<CameraController>();
					float topY = 28f;
					cameraController.SetPosition(new Vector2(0, topY));
					break;
				}
				case TutorialActionType.ClockCountdown:
				{
					CoroutineHelper.Instance.StartCoroutine(WaitClockCountdown());
					break;
				}
				case TutorialActionType.LockManualMovement:
				{
					BattleMediator battleMediator = BattleMediator.Instance;
					break;
				}
				case TutorialActionType.GameIntroStart:
				{
					CoroutineHelper.Instance.StartCoroutine(PlayGameIntroStart());
					break;
				}
				case TutorialActionType.GameIntroEnd:
				{
					CoroutineHelper.Instance.StartCoroutine(PlayGameIntroEnd());
					break;
				}
				case TutorialActionType.SetProgress:
				{
					// Stores the step's TargetTag string, not the index, under this PlayerPrefs
					// key, then tells listeners the progress changed.
					PlayerPrefs.SetString("FtueProgression", CurrentStep.TargetTag);
					onProgressChange.Fire();
					break;
				}
				case TutorialActionType.ForceShowBattleTimer:
				{
					ShowBattleTime = true;
					break;
				}
				case TutorialActionType.WaitForCrate:
				{
					CoroutineHelper.Instance.StartCoroutine(WaitForCrate());
					break;
				}
				case TutorialActionType.WaitForStructureUpgrade:
				{
					CoroutineHelper.Instance.StartCoroutine(WaitForStructureUpgrade());
					break;
				}
				case TutorialActionType.ShowBattleArrow:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}
					tutorialPopupManager.ActivateBattleArrow(uiObject);

					break;
				}
				case TutorialActionType.FadeOutGameUI:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					tutorialPopupManager.FadeGameUI(uiObject, 0f, 1.5f);

					break;
				}
				case TutorialActionType.MoveMothershipOutScreen:
				{
					CoroutineHelper.Instance.StartCoroutine(MoveMothershipOutScreen());
					break;
				}

				case TutorialActionType.FadeOutGameUIInstant:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					tutorialPopupManager.FadeGameUI(uiObject, 0f, 0f);

					break;
				}
				case TutorialActionType.FadeInGameUI:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					tutorialPopupManager.FadeGameUI(uiObject, 1f, 1.5f);

					break;
				}
				case TutorialActionType.HideShipInstant:
				{
					HideMothershipInstant();
					break;
				}
				// Any action with no case of its own is handled as a click on the tagged UI
				// element with the finger turned.
				default:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);

					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					CoroutineHelper.Instance.StartCoroutine(WaitForClickOnUI(uiObject, true, true));
					
					break;
				}
				case TutorialActionType.ShowWhatNewPanel:
				{
					tutorialPopupManager.ShowWhatNewPanel(CurrentStep);
					break;
				}
				case TutorialActionType.AddCallBackOnBuildingConstruction:{

					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);
					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					Button btn = uiObject.GetComponent<Button>();
					// Each time the tagged button is pressed, this listener hides the element
					// tagged TestButton; the Remove action takes off the same method.
					btn.onClick.AddListener(HideTestButton);
					break;
				}
				case TutorialActionType.RemoveCallBackOnBuildingConstruction:
				{
					GameObject uiObject = FindUIElementWithTag(CurrentStep.TargetTag);
					if (uiObject == null)
					{
						Debug.LogWarning("did not find : " +  CurrentStep.TargetTag);
						CancelSequence();
						return;
					}

					Button btn = uiObject.GetComponent<Button>();
					btn.onClick.RemoveListener(HideTestButton);
					break;
				}
				case TutorialActionType.StartShowingNextBuilding:
				{
					CoroutineHelper.Instance.StartCoroutine(ShowNextBuilding());
					break;
				}
				case TutorialActionType.MoveMothershipOutOfView:
				{
					CameraController cameraController = Object.FindObjectOfType<CameraController>();
					// Parks the camera and disables its controller; the pan and move coroutines
					// enable it again.
					cameraController.SetPosition(new Vector2(-210f, 20f));
					cameraController.enabled = false;
					break;
				}
				case TutorialActionType.ColonyTabAttacked:
				{
					showDestroyedColonyCommand.Fire();
					// Shows the destroyed-colony state and records in the player model that the
					// landing must be watched.
					playerModel.MustWatchLanding = true;
					break;
				}
				case TutorialActionType.EnableShield:
				{
					ShowShieldTime = true;
					break;
				}
			}

			// Do not show popup while in a cutscene
			if (popupSize != Popup.None && CurrentStep.Action != TutorialActionType.GameIntroStart)
			{
				// The third popup argument is true only past index 1 and when the layout differs
				// from the previous step. For example, at index 4, with step 3 on layout A and
				// step 4 on layout B, it is true.
				bool show = tutorialVO.CurrentStepIndex > 1 && (tutorialVO.Steps[tutorialVO.CurrentStepIndex - 1].Layout != CurrentStep.Layout);
				if (popupSize == Popup.Small)
				{
					Debug.Log(show);
					tutorialPopupManager.ShowPopup(CurrentStep, CurrentStep.Action == TutorialActionType.ShowPopup, show);
				}
			}
			
			// dimmed screen, pause if required
			Pause(CurrentStep.PauseGame);

			// Once signal is fired, we can then dismiss the step
			waitForDismiss = true;

			// An Immediate step advances at once, and OnTutorialDismiss skips the minimum duration
			// check for it.
			if (CurrentStep.Immediate)
			{
				OnTutorialDismiss();
			}
		}

		private void HideTestButton()
		{
			GameObject uiObject = FindUIElementWithTag("TestButton");
			if (uiObject != null)
			{
				uiObject.SetActive(false);
			}
		}

		/// <summary>
		/// Searches only the active scene's root objects, including inactive children, and returns
		/// the first match. For each root, BriroTiaButton tags are checked before TutorialUITag
		/// tags. It logs and returns null when the scene is not loaded or nothing matches.
		/// </summary>
		private GameObject FindUIElementWithTag(string targetTag)
		{
			Scene currentScene = SceneManager.GetActiveScene();
			if (currentScene.isLoaded)
			{
				GameObject[] rootObjects = currentScene.GetRootGameObjects();

				// Iterate root object and find all matching components with their name
				for (int i = 0; i < rootObjects.Length; ++i)
				{
					BriroTiaButton[] buttons = rootObjects[i].GetComponentsInChildren<BriroTiaButton>(true);
					foreach (BriroTiaButton ragnaButton in buttons)
					{
						if (ragnaButton.Tag == targetTag)
						{
							return ragnaButton.gameObject;
						}
					}

					TutorialUITag[] uiElements = rootObjects[i].GetComponentsInChildren<TutorialUITag>(true);
					foreach (TutorialUITag ui in uiElements)
					{
						if (ui.Tag == targetTag)
						{
							return ui.gameObject;
						}
					}
				}
			}

			Debug.LogWarning("scene : " + currentScene.name + "could not find ui element with tag : " + targetTag);
			return null;
		}

		/// <summary>
		/// Turns the camera's UI, zoom and tap locks on or off together, and raises the
		/// block-screen signal with the same value.
		/// </summary>
		private void LockPlayerInput(bool lockInput)
		{
			CameraController cameraController = Object.FindObjectOfType<CameraController>();
			if (cameraController != null)
			{
				cameraController.LockUIClick = lockInput;
				cameraController.ZoomLocked = lockInput;
				cameraController.TapLocked = lockInput;
			}

			blockScreenSignal.Fire(lockInput);
		}

		/// <summary>
		/// Changes the global time scale, which also stops scaled waits and deltaTime-based timers
		/// such as the clock countdown.
		/// </summary>
		public void Pause(bool pause)
		{
			Time.timeScale = pause ? 0f : 1f;
		}

		/// <summary>
		/// Sends the current index, so it should be called after any increment that should be kept.
		/// </summary>
		public void SaveProgression()
		{
			updateUserFTUECommand.Fire(new UpdateUserFTUERequestVO(tutorialVO.CurrentStepIndex));
		}

		#endregion

		#region Signal triggers

		/// <summary>
		/// The radius and position are not used to match the step; only the trigger type is.
		/// </summary>
		public void OnArtilleryAttack(Ref<float> radius, Ref<Vector3> position)
		{
			Vector3 deltaPosition = BattleMediator.Instance.HeroesController.SelectedHero.transform.position;
			if (EvaluateTrigger(TutorialTriggerType.OnArtilleryAttack))
			{
				TriggerCurrentAction();
			}
		}

		public void OnBuidlingAttacked(Ref<int> buildingId)
		{
			if (EvaluateTrigger(TutorialTriggerType.OnAttackTarget))
			{
				// An ActionResourceId of 0 accepts any building; any other value must equal the
				// reported id.
				if (CurrentStep.ActionResourceId == 0 || CurrentStep.ActionResourceId == buildingId)
				{
					TriggerCurrentAction();
				}
			}
		}

		public void OnBuidlingDestroyed(Ref<int> buildingId)
		{
			if (EvaluateTrigger(TutorialTriggerType.OnDestroyTarget))
			{
				if (CurrentStep.ActionResourceId == 0 || CurrentStep.ActionResourceId == buildingId)
				{
					TriggerCurrentAction();
				}
			}
		}

		/// <summary>
		/// Resumes time and hides all tutorial UI without changing the step index.
		/// </summary>
		public void EndTutorial()
		{
			Debug.Log("End tutorial");
			Pause(false);
			tutorialPopupManager.HidePopups();
			tutorialPopupManager.HideHighlight();
			tutorialPopupManager.HideArrow();
			tutorialPopupManager.HideFinger();
		}

		/// <summary>
		/// Advances to the next step if the current one has been armed and has lasted long enough.
		/// A non-Immediate step dismissed too early is refused and needs another call. For example,
		/// with MinStepsDuration 2, a dismiss at 1.5 seconds is ignored. After advancing, a
		/// While-type step gets a background watcher and is skipped, and then the Sequence trigger
		/// is raised for the step now current.
		/// </summary>
		public void OnTutorialDismiss()
		{
			if (tutorialVO != null && tutorialVO.CurrentStepIndex < tutorialVO.Steps.Count)
			{
				float timeSinceStart = Time.realtimeSinceStartup - minStepTimer;

				if (!CurrentStep.Immediate && timeSinceStart < CurrentStep.MinStepsDuration)
				{
					Debug.LogWarning(CurrentStep.Id + " waiting for min step duration : " + timeSinceStart);
					return;
				}

				if (waitForDismiss)
				{
					waitForDismiss = false;
					tutorialVO.CurrentStepIndex++;
					Pause(false);
					// Hide dimmed screen etc ..
					tutorialPopupManager.HidePopups();
					tutorialPopupManager.HideHighlight();
					tutorialPopupManager.HideArrow();
					tutorialPopupManager.HideFinger();

					// For example, after index 6 is dismissed, if step 7 is WhileSkillReady its
					// watcher starts and the index moves to 8; if step 8 is triggered by Sequence,
					// it fires next.
					if (CurrentStep.Trigger == TutorialTriggerType.WhileSkillReady)
					{
						CoroutineHelper.Instance.StartCoroutine(HighlightUIWhileSkillReady(CurrentStep));
						
						// force two step at a time
						tutorialVO.CurrentStepIndex += 1;
					}
					else if (CurrentStep.Trigger == TutorialTriggerType.WhileHeroSwitchReady)
					{
						CoroutineHelper.Instance.StartCoroutine(WhileHeroSwitchReady(CurrentStep));
						// force two step at a time
						tutorialVO.CurrentStepIndex += 1;						
					}

					OnTutorialSignal(TutorialTriggerType.Sequence);
				}
			}
		}

		/// <summary>
		/// Ignored with no data, past the last step, or for OnMainMenuReady while the active scene
		/// is not loaded. When the main menu is ready at a save-point step, it saves unless this is
		/// the first trigger, moves past that step, switches the bottom tab if TargetTag asks for
		/// it, and runs the next step whatever its trigger. The normal trigger match below is then
		/// checked against the step that is current at that point.
		/// </summary>
		public void OnTutorialSignal(TutorialTriggerType trigger)
		{
			if (tutorialVO == null || tutorialVO.CurrentStepIndex >= tutorialVO.Steps.Count ||
				(trigger == TutorialTriggerType.OnMainMenuReady && !SceneManager.GetActiveScene().isLoaded))
			{
				return;
			}

			if (trigger == TutorialTriggerType.OnMainMenuReady && CurrentStep.Action == TutorialActionType.SaveTutorialProgression)
			{
				Debug.Log("starting ftue from save point.");

				if (!isFirstTrigger)
				{
					SaveProgression();
				}

				string panelToSwitch = CurrentStep.TargetTag;

				tutorialVO.CurrentStepIndex++;

				if (panelToSwitch == "ForceMothershipPanel")
				{
					Object.FindObjectOfType<BottomPanelController>().ChangeTab(TabName.Home);
				}
				else if(panelToSwitch == "ForceColonyPanel")
				{
					Object.FindObjectOfType<BottomPanelController>().ChangeTab(TabName.Colony);
				}

				TriggerCurrentAction();
			}

			if (EvaluateTrigger(trigger))
			{
				Debug.Log("trigger : " + trigger);
				TriggerCurrentAction();
			}
		}

		/// <summary>
		/// Puts the ship and the minion root at the same hidden offset used by
		/// MoveMothershipAndWait and leaves the minions stopped; a later MoveMothershipAndWait
		/// restarts them.
		/// </summary>
		private void HideMothershipInstant()
		{
			MothershipComponent mothership = Object.FindObjectOfType<MothershipComponent>();
			mothership.transform.localPosition = Vector3.back * 20f;

			MothershipPanel mothershipPanel = Object.FindObjectOfType<MothershipPanel>();
			foreach (Transform t in mothershipPanel.PatrollingMinionRoot)
			{
				FSMMonoController minionAI = t.GetComponent<FSMMonoController>();
				if (minionAI != null)
				{
					minionAI.GetComponent<NavMeshAgent>().enabled = false;
					minionAI.SendEvent((int)MinionInputEvent.Stop);
				}
			}

			mothershipPanel.PatrollingMinionRoot.transform.localPosition = Vector3.back * 20f;
		}

		#endregion
	}
}
