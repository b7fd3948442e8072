/*
 * Drives the battle HUD. PostInject subscribes to the battle mediator's events and to the injected
 * signals. Once the map is ready, Init builds the hero buttons and fills the intro and scout
 * panels. ActivateBattleMode later switches to the in-battle layout. Each frame, Update refreshes
 * the mission and scout timers, the wave overlays, the timer/surrender toggle and the destruction
 * stars. The stars are counted in starWon, which also feeds the result popup that OnGameOver fires
 * before it updates the player's trophy count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using DG.Tweening;
using GameSparks.Core;
using System.Linq;
using Zendenor;

namespace BriroTia
{
	public class BattleHudMediator : MonoBehaviour
	{
		const string AUTO_KEY = "rc_ui_btn_building_auto";
		const string AUTO_ACTIVATED_KEY = "rc_ui_btn_building_auto_activate";
		const int EndGameDelayTime = 3;

		#region Class Members

		/// <summary>
		/// Maps each hero unit to its button; filled by GenerateHeroButtons. SelectHeroButton and
		/// UnselectHeroButton index it directly, so a unit with no button throws
		/// KeyNotFoundException.
		/// </summary>
		public Dictionary<UnitAI, HeroButton> heroButtonDict;

		[Header("Containers")]
		[SerializeField] Canvas canvas;
		[SerializeField] GameObject topContainer;
		[SerializeField] GameObject rightGroup;
		[SerializeField] GameObject scoutGroup;
		[SerializeField] GameObject battleGroup;
		[SerializeField] GameObject nameIntroGroup;
		[SerializeField] GameObject buttonHeroDisplayOverGroup;

		[Header("Scout group")]
		[SerializeField] Transform heroesIcons;
		[SerializeField] RagnaUIText nextCounterLabel;
		[SerializeField] RagnaUIText scoutRemainingTime;
		[SerializeField] UnityEngine.UI.Image nextScoutButtonBackground;
		[SerializeField] Sprite disabledNextScoutTexture;
		[SerializeField] RagnaUIText soft1Label;
		[SerializeField] RagnaUIText soft2Label;
		[SerializeField] GameObject lootGroup;
		[SerializeField] GameObject heroContainer;
		[SerializeField] RawImage heroIcon;
		[SerializeField] RagnaUIText nbHeroLabel;
		[SerializeField] ContentSizeFitter lootContentSizeFitter;
		[SerializeField] VerticalLayoutGroup rightGroupVerticalLayout;
		[SerializeField] Vector3 heroIconPosition;
		[SerializeField] MarkerComponent commandCenterMarker;

		/// <summary>
		/// Number of marker objects preloaded into the pool in PostInject; GameReady takes one of
		/// them for the boss health bar.
		/// </summary>
		[SerializeField]
		int nbCommandCenterMarkedNeeded = 1;

		public GameObject timerButton;
		public GameObject surrenderButton;
		public Transform heroButtonHolder;
		public Button autoPlayButton;
		public UniqueSkillButton uniqueSkillButton;
		public GameObject heroButtonConainer;
		public GameObject enemyTotalTrophiesAndLeagueContainer;
		public GameObject victoryTrophiesContainer;
		public GameObject defeatTrophiesContainer;
		public GameObject destructionContainer;
		public Transform skillFeekbackParentContainer;
		public Transform buildingInformationContainer;
		public Transform nextWaveTransform;

		[Inject]
		BattleModel battleModel;

		/// <summary>
		/// EmptyStars and FullStars are indexed by starWon, which reaches at most 2, so each needs
		/// three entries.
		/// </summary>
		public Image[] EmptyStars;
		public Image[] FullStars;
		/// <summary>
		/// Indexed by typeStar in ActivateBattleMode (0, 1 or 2), so at least three sprites are
		/// needed.
		/// </summary>
		[SerializeField] Sprite[] starTypes;

		[Header("Intro group")]
		[SerializeField] RectTransform attackerBanner;
		[SerializeField] RectTransform defenderBanner;
		[SerializeField] Image attackerBannerImage;
		[SerializeField] Image defenderBannerImage;
		[SerializeField] RagnaUIText introAttackerLabel;
		[SerializeField] RagnaUIText VSLabel;
		[SerializeField] RagnaUIText introDefenderLabel;

		/// <summary>
		/// Durations in seconds for the ShowNames intro sequence.
		/// </summary>
		[SerializeField] float playerAndEnemyAnimationTime = 1.0f;
		[SerializeField] float vsAnimationTime = .5f;
		[SerializeField] float playerAndEnemyFadeAnimationTime = .5f;
		[SerializeField] float WaitBeforeFadeAnimationTime = 1.0f;

		[Header("RagnaUIText")]
		[SerializeField] RagnaUIText defenderNameLabel;
		[SerializeField] RagnaUIText allianceNameLabel;
		[SerializeField] RawImage leagueIcon;
		[SerializeField] RagnaUIText leagueOrderLabel;
		[SerializeField] RagnaUIText missionRemainingTime;
		[SerializeField] RagnaUIText VictoryTrophiesLabel;
		[SerializeField] RagnaUIText DefeatTrophiesLabel;
		[SerializeField] BossHealthBar bossHealthBar;
		[SerializeField] RagnaUIText defenderThrophiesLabel;
		[SerializeField] RagnaUIText nextWaveLabel;
		[SerializeField] RagnaUIText potentialTrophiesGainLabel;
		[SerializeField] RagnaUIText potentialTrophiesLossLabel;

		[Header("Others")]
		[SerializeField] Image allianceIcon;
		[SerializeField] Image waveOverlay;
		[SerializeField] Image defensiveWaveImage;
		[SerializeField] Image defensiveWaveOverlay;
		[SerializeField] AxeRotator autoPlayEffectScaleGO;
		[SerializeField] GameObject defensiveMinionLevelGroup;
		[SerializeField] Image defensiveMinionIcon;
		[SerializeField] RagnaUIText defensiveMinionLevelLabel;

		/// <summary>
		/// Seconds the surrender button stays visible after the timer is tapped; copied into
		/// surrenderTimer by OnClickTimer.
		/// </summary>
		public float displaySurrenderTime;

		[Header("Class References")]
		public BattleMediator battleMediator;
		/// <summary>
		/// Index 0 is the inactive sprite and index 1 the active one, chosen by
		/// UpdateAutoPlayButton.
		/// </summary>
		[SerializeField] Sprite[] autoPlayButtons;
		/// <summary>
		/// Each flag is set once when its alert pulse starts and is not cleared in this class, so
		/// each pulse is created at most once.
		/// </summary>
		bool gameTimerAlertMode = false;
		bool scoutTimerAlertMode = false;
		/// <summary>
		/// Written by whichever timer alert starts and read by both colour checks as the baseline
		/// for the pulse.
		/// </summary>
		float originalTimerSize;

		//timer alert animation
		Sequence gameAlertSequence;
		Sequence ScoutAlertSequence;

		//countdown sfx
		int lastCountdownSFXPlayed = -1;
		public float TimerAlertSwitch = .5f;

		#endregion

		#region Injections

		[Inject]
		GameDataModel gameDataModel;

		[Inject]
		HeroModel heroModel;

		[Inject]
		CameraController cameraController;

		[Inject]
		DiContainer container;

		[Inject]
		public GameManager gameManager;

		[Inject]
		public GlobalResourcesManager resourcesManager;

		[Inject]
		HeroButton.Factory heroButtonFactory;

		[Inject]
		UISignal.DisplayMessageSignal displayMessageSignal;

		[Inject]
		UISignal.HideScoutInformations hideScoutInformations;

		[Inject]
		BattleSignal.EndBattleResultReceivedSignal endBattleResultReceivedSignal;

		[Inject]
		BattleSignal.EndBattleResultWaitingSignal endBattleResultWaitingSignal;

		[Inject]
		BattleSignal.ChangeHeroSignal changeHeroSignal;

		[Inject]
		BattleSignal.RetreatSignal retreatSignal;

		[Inject]
		BattleSignal.ShowHideBattleUISignal showHideBattleUISignal;

		[Inject]
		BattleSignal.ShowHideHealthBarSignal showHideHealthBarSignal;

		[Inject]
		ShowBattleResultPopupCommand showBattleResultPopupCommand;

		[Inject]
		AudioManager audioManager;

		[Inject]
		MinionsController minionsController;

		[Inject]
		HeroesController heroesController;

		[Inject]
		TutorialManager tutorialManager;

		[Inject]
		PlayerModel playerModel;

		/// <summary>
		/// Seconds left before the surrender button hides again; decremented in UpdateInfo only
		/// while doUpdateSurrender is true.
		/// </summary>
		private float surrenderTimer;
		private bool doUpdateMinionToSpawn;
		/// <summary>
		/// Number of stars won so far, which is also the FullStars slot the next star animates
		/// into, whatever condition earned it.
		/// </summary>
		private int starWon = 0;
		/// <summary>
		/// Slot 0 is 50% destruction, slot 1 is 100% destruction and slot 2 is the main building
		/// destroyed; each guards its star against firing twice.
		/// </summary>
		private bool[] starsAcquired;
		private bool doUpdateSurrender = false;
		/// <summary>
		/// Starts at 0, so the mission label is first written only when the timer's whole part
		/// differs from 0.
		/// </summary>
		private int previousRoundedTime = 0;
		private int previousRoundedWaveTime = 0;
		/// <summary>
		/// Set only in the PVP branch of GameReady; elsewhere it stays 0, so OnNextScoutPressed
		/// shows the negative alert.
		/// </summary>
		private int scoutChanceRemaining = 0;
		/// <summary>
		/// Anchored position given to the destruction container by ActivateBattleMode when the
		/// player is in the FTUE.
		/// </summary>
		public Vector2 FTUEdestructionContainerAnchoredPosition;
		#endregion
		#region Unity Events
		/// <summary>
		/// Zenject calls this after injection. battleMediator is a serialized field, not an
		/// injected one, so it must already be assigned. If the game is already running, Init runs
		/// at once; otherwise it waits for OnMapReady.
		/// </summary>
		[Inject]
		private void PostInject()
		{
			doUpdateMinionToSpawn = true;

			if (battleMediator.IsGameRunning)
			{
				Init();
			}
			else
			{
				battleMediator.OnMapReady += Init;
			}

			// Preloads the marker so GameReady can take a pooled instance for the boss health bar.
			resourcesManager.PreloadPoolByResourceId(gameDataModel.GameConfigs.CommandCenterMarkerId, nbCommandCenterMarkedNeeded, container);
			battleMediator.OnPlayIntro += ShowNames;
			battleMediator.OnStartBattle += ActivateBattleMode;
			battleMediator.OnMainDestroyed += OnMainDestroyed;
			endBattleResultReceivedSignal += OnGameOver;
			endBattleResultWaitingSignal += DesactivateAllEffectOnEndGame;
			battleMediator.OnAutoPlayUpdated += UpdateAutoPlayButton;
			retreatSignal += OnRetreat;
			showHideBattleUISignal += ShowHideBattleUISignal;
			showHideHealthBarSignal += ShowHideHealthBarSignal;
			changeHeroSignal += ChangeHero;

			// Resets the star state so a new HUD starts with no stars and no countdown sound
			// played.
			starWon = 0;
			lastCountdownSFXPlayed = -1;

			starsAcquired = new bool[3];
			starsAcquired[0] = false;
			starsAcquired[1] = false;
			starsAcquired[2] = false;

			// Full stars stay hidden until PlayStarAnimation shows them one at a time.
			foreach(Image img in FullStars)
			{
				img.gameObject.SetActive(false);
			}

			surrenderTimer = 0;
			doUpdateSurrender = false;

			// The timer is visible unless the player is in the FTUE, although the tutorial's
			// ShowBattleTime can force it on.
			timerButton.SetActive(ShouldShowBattletimer());
			surrenderButton.SetActive(false);
			bossHealthBar.gameObject.SetActive(false);
			autoPlayEffectScaleGO.gameObject.SetActive(false);
			heroButtonDict = new Dictionary<UnitAI, HeroButton>();

			// All three panels stay hidden until GameReady or ActivateBattleMode turns on the ones
			// that fit the battle type.
			topContainer.SetActive(false);
			scoutGroup.SetActive(false);
			battleGroup.SetActive(false);
		}
		/// <summary>
		/// Detaches the handlers attached in PostInject so the mediator and signals no longer call
		/// into this destroyed object.
		/// </summary>
		public void OnDestroy()
		{
			battleMediator.OnPlayIntro -= ShowNames;
			battleMediator.OnStartBattle -= ActivateBattleMode;
			battleMediator.OnMainDestroyed -= OnMainDestroyed;
			endBattleResultReceivedSignal -= OnGameOver;
			endBattleResultWaitingSignal -= DesactivateAllEffectOnEndGame;
			battleMediator.OnAutoPlayUpdated -= UpdateAutoPlayButton;
			retreatSignal -= OnRetreat;
			showHideBattleUISignal -= ShowHideBattleUISignal;
			showHideHealthBarSignal -= ShowHideHealthBarSignal;
			changeHeroSignal -= ChangeHero;
		}
		/// <summary>
		/// ShowNames is subscribed to the mediator's OnPlayIntro event in PostInject.
		/// </summary>
		public void OnStartBattlePressed()
		{
			battleMediator.PlayIntro();
		}
		/// <summary>
		/// Loads the next opponent only while scouting chances remain; otherwise it shows a
		/// localized negative alert.
		/// </summary>
		public void OnNextScoutPressed()
		{
			if (scoutChanceRemaining > 0)
			{
				battleMediator.NextBattle();
			}
			else
			{
				displayMessageSignal.Fire("RC_NEGATIVE_ALERT_053".ToLocalizedString(), MessageType.Negative);
			}
		}
		/// <summary>
		/// Runs every frame. The labels are rewritten only when their whole-second value changes,
		/// to avoid setting the text each frame.
		/// </summary>
		void Update()
		{

			float timeCurrent = battleMediator.TimerCurrentGame;
			// The cast truncates, so 59.7 seconds shows as 59.
			int roundedTime = (int)timeCurrent;
			if (previousRoundedTime != roundedTime)
			{
				previousRoundedTime = roundedTime;
				missionRemainingTime.text = roundedTime.ToTimeString();
			}
			// The scout countdown exists only before the battle starts, and only in PVP.
			if (!battleMediator.IsGameRunning && battleMediator.BattleType == BattleType.PVP)
			{
				int roundedScoutRemainingTime = (int)battleMediator.TimerScoutMode;
				UpdateScoutAlertTime(roundedScoutRemainingTime);
			}
			// Fill is the remaining time over the wave interval; for example, 15 seconds left of a
			// 30-second interval gives 0.5.
			waveOverlay.fillAmount = minionsController.GetTimeNextOffensiveWave() / gameDataModel.GameConfigs.TimeBetweenOffensiveMinionWaves;
			defensiveWaveOverlay.fillAmount = minionsController.GetTimeNextDefensiveWave() / gameDataModel.GameConfigs.TimeBetweenDefensiveMinionWaves;

			if (battleMediator.IsGameRunning)
			{
				UpdateGameTimerAlert(timeCurrent, roundedTime);
			}

			// Checked every frame because the tutorial flag and the surrender state can change
			// between frames.
			bool shouldTimerBeActive = ShouldShowBattletimer();
			if (timerButton.activeSelf != shouldTimerBeActive)
			{
				timerButton.SetActive(shouldTimerBeActive);
			}
			UpdateInfo();
			VerifyBuildingPercentage();
		}

		#endregion
		/// <summary>
		/// Below 10 seconds, and above 0, starts a looping pulse that grows the text to 1.15× over
		/// 0.5 s and back over 0.5 s. While the size is above 1.075×, the midpoint of the pulse,
		/// the text is red, so it flashes red on the upper half of each one-second cycle. For
		/// example, at 9 seconds the pulse starts; at 0 it never starts. The label text is updated
		/// on every call.
		/// </summary>
		private void UpdateScoutAlertTime(int roundedScoutRemainingTime)
		{
			if (roundedScoutRemainingTime < 10)
			{
				if (!scoutTimerAlertMode && roundedScoutRemainingTime > 0)
				{
					scoutTimerAlertMode = true;

					originalTimerSize = scoutRemainingTime.maxSize;

					ScoutAlertSequence = DOTween.Sequence();
					ScoutAlertSequence.Append(
						DOTween.To(() => scoutRemainingTime.maxSize, x => scoutRemainingTime.maxSize = x, originalTimerSize * 1.15f, 0.5f)).Append(
						DOTween.To(() => scoutRemainingTime.maxSize, x => scoutRemainingTime.maxSize = x, originalTimerSize, 0.5f)).SetLoops(-1);
				}

				if (scoutTimerAlertMode)
				{
					scoutRemainingTime.color = scoutRemainingTime.maxSize > originalTimerSize * 1.075f ? Color.red : Color.white;
				}
			}

			scoutRemainingTime.text = roundedScoutRemainingTime.ToTimeString();
		}
		/// <summary>
		/// Starts the same pulse on the mission timer once the time drops below BattleAlertTime.
		/// The countdown sound plays once per whole second from 10 down to 1, because
		/// lastCountdownSFXPlayed blocks repeats within a second.
		/// </summary>
		private void UpdateGameTimerAlert(float time, int roundedTime)
		{
			if (!gameTimerAlertMode && time < gameDataModel.GameConfigs.BattleAlertTime)
			{
				gameTimerAlertMode = true;

				originalTimerSize = missionRemainingTime.maxSize;

				gameAlertSequence = DOTween.Sequence();
				gameAlertSequence.Append(
					DOTween.To(() => missionRemainingTime.maxSize, x => missionRemainingTime.maxSize = x, originalTimerSize * 1.15f, 0.5f)).Append(
					DOTween.To(() => missionRemainingTime.maxSize, x => missionRemainingTime.maxSize = x, originalTimerSize, 0.5f)).SetLoops(-1);
			}

			if (gameTimerAlertMode)
			{
				missionRemainingTime.color = missionRemainingTime.maxSize > originalTimerSize * 1.075f ? Color.red : Color.white;

				//countdown
				if (roundedTime <= 10 && roundedTime > 0 && roundedTime != lastCountdownSFXPlayed)
				{
					lastCountdownSFXPlayed = roundedTime;
					audioManager.PlaySound(AudioList.Countdown);
				}
			}
		}
		/// <summary>
		/// Treats id as an index into the hero list. An index past the end, or a hero that is
		/// already selected, does nothing.
		/// </summary>
		void ChangeHero(Ref<int> id)
		{
			UnitAI newHero = null;

			if (heroesController.Units.Count - 1 >= id.Value)
			{
				newHero = heroesController.Units[id.Value];
			}

			if (newHero != null && heroesController.SelectedHero != newHero)
			{
				OnHeroClicked(newHero);
			}
		}
		/// <summary>
		/// Moves the defender banner left and the attacker banner right. Each moves by half the
		/// intro group's width plus half the banner's width; for example, a 1080-wide group with a
		/// 400-wide banner gives 540 + 200 = 740. The sequence then slides both banners back, pops
		/// the VS label in, holds, and slides them out again while shrinking the VS label.
		/// </summary>
		void ShowNames()
		{
			RectTransform canvasRect = nameIntroGroup.GetComponent<RectTransform>();
			VSLabel.transform.localScale = Vector3.zero;
			Vector3 defenderInitialPosition = defenderBanner.position;
			float defenderXPosition = defenderBanner.position.x - canvasRect.sizeDelta.x / 2f - defenderBanner.sizeDelta.x / 2f;
			Vector3 defenderFinalPosition = new Vector3(defenderXPosition, defenderBanner.position.y, defenderBanner.position.z);
			defenderBanner.position = defenderFinalPosition;

			Vector3 attackerInitialPosition = attackerBanner.position;
			float attackerXPosition = attackerBanner.position.x + canvasRect.sizeDelta.x / 2f + attackerBanner.sizeDelta.x / 2f;
			Vector3 attackerFinalPosition = new Vector3(attackerXPosition, attackerBanner.position.y, attackerBanner.position.z);
			attackerBanner.position = attackerFinalPosition;

			nameIntroGroup.SetActive(true);
			scoutGroup.SetActive(false);

			DOTween.Sequence()
				.Append(defenderBanner.transform.DOMoveX(defenderInitialPosition.x, playerAndEnemyAnimationTime).SetEase(Ease.OutCubic))
				.Join(attackerBanner.transform.DOMoveX(attackerInitialPosition.x, playerAndEnemyAnimationTime).SetEase(Ease.OutCubic))
				.Append(VSLabel.transform.DOScale(1f, vsAnimationTime))
				.Append(VSLabel.transform.DOScale(1f, WaitBeforeFadeAnimationTime))
				.Append(defenderBanner.transform.DOMoveX(defenderFinalPosition.x, playerAndEnemyAnimationTime).SetEase(Ease.OutCubic))
				.Join(attackerBanner.transform.DOMoveX(attackerFinalPosition.x, playerAndEnemyAnimationTime).SetEase(Ease.OutCubic))
				.Join(VSLabel.transform.DOScale(0f, vsAnimationTime))
			;
		}
		/// <summary>
		/// A rise in the whole-second wave time means the wave timer has restarted (for example, 1
		/// to 30), which sets the minion flag. The label is rewritten only when the whole second
		/// changes.
		/// </summary>
		private void UpdateWaveInformations()
		{
			float remainingWaveTime = minionsController.GetTimeNextOffensiveWave();
			int roundedWaveTime = (int)remainingWaveTime;
			if (previousRoundedWaveTime != roundedWaveTime)
			{
				if (previousRoundedWaveTime < roundedWaveTime)
				{
					doUpdateMinionToSpawn = true;
				}
				previousRoundedWaveTime = roundedWaveTime;
				nextWaveLabel.text = "NEXT WAVE: " + roundedWaveTime.ToTimeString();
			}
			if (doUpdateMinionToSpawn)
			{
				doUpdateMinionToSpawn = false;
			}
		}
		/// <summary>
		/// &amp;&amp; binds tighter than ||, so this reads: not in FTUE and not showing surrender,
		/// or the tutorial forces the timer on.
		/// </summary>
		private bool ShouldShowBattletimer()
		{
			return playerModel.UserStatus != UserStatus.InFTUE && !doUpdateSurrender || tutorialManager.ShowBattleTime;
		}
		/// <summary>
		/// Called through OnAutoPlayUpdated. It swaps the button sprite and toggles the rotating
		/// effect to match the mediator's auto-play state.
		/// </summary>
		private void UpdateAutoPlayButton()
		{
			if (battleMediator.AutoPlayActivated)
			{
				autoPlayButton.GetComponent<Image>().sprite = autoPlayButtons[1]; //set button to active image
				autoPlayEffectScaleGO.gameObject.SetActive(true);
			}
			else
			{
				autoPlayButton.GetComponent<Image>().sprite = autoPlayButtons[0]; //set button to inactive image
				autoPlayEffectScaleGO.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Runs while the end result is awaited. It disables each hero's skill trigger and clears
		/// the button feedback so no skill effect stays on screen behind the result.
		/// </summary>
		void DesactivateAllEffectOnEndGame()
		{
			uniqueSkillButton.DesactivateFeedBack();
			foreach (KeyValuePair<UnitAI, HeroButton> kvp in heroButtonDict)
			{
				HeroSkillTriggerComponent skill = kvp.Key.GetComponent<HeroSkillTriggerComponent>();
				if (skill != null)
				{
					skill.enabled = false;
				}
				kvp.Value.DesactivateFeedBackEffect();
			}
			autoPlayEffectScaleGO.gameObject.SetActive(false);
		}

		/// <summary>
		/// Forces a canvas layout pass before the feedback parents are set, so the layout positions
		/// are up to date. The branches are tested in order: PVP outside the FTUE, then Operation
		/// mode, then PVE, then Test outside the FTUE. A PVE battle in Operation mode takes the
		/// Operation branch, and a PVP battle during the FTUE falls through to the later checks.
		/// </summary>
		void GameReady()
		{
			Canvas.ForceUpdateCanvases();
			foreach (KeyValuePair<UnitAI, HeroButton> kvp in heroButtonDict)
			{
				kvp.Value.SetFeedbackSkillParent(skillFeekbackParentContainer);
			}
			uniqueSkillButton.SetFeedbackSkillParent(skillFeekbackParentContainer);

			bossHealthBar.Init(battleMediator.MainBuilding, resourcesManager.GetPooledGameObjectByResourceId(gameDataModel.GameConfigs.CommandCenterMarkerId, container));

			// A reward hero id above 0 shows its icon and token count, for example "x5"; otherwise
			// the reward container is hidden.
			if (battleMediator.BattleVO.RewardHeroId > 0)
			{
				heroContainer.SetActive(true);
				HeroVO prize = heroModel.Get(battleMediator.BattleVO.RewardHeroId);
				heroIcon.texture = resourcesManager.GetResourceById<Texture2D>(prize.IconId);
				nbHeroLabel.text = "x" + battleMediator.BattleVO.RewardTokenAmount;
				heroIcon.GetComponent<RectTransform>().anchoredPosition3D = heroIconPosition;
			}
			else
			{
				heroContainer.SetActive(false);
			}

			Sprite minionSprite = null;

			if (battleMediator.BattleType == BattleType.FTUE)
			{
				lootGroup.SetActive(false);
				victoryTrophiesContainer.SetActive(false);
				defeatTrophiesContainer.SetActive(false);
				defensiveMinionLevelGroup.SetActive(false);
				destructionContainer.SetActive(false);
			}
			else if (battleMediator.BattleType == BattleType.PVP && playerModel.UserStatus != UserStatus.InFTUE)
			{
				topContainer.SetActive(true);
				scoutGroup.SetActive(true);
				battleGroup.SetActive(false);
				destructionContainer.SetActive(false);
				lootGroup.SetActive(true);
				int estimatedSoft1 = battleMediator.BattleVO.LootableResources.Get(ResourceType.Soft1);
				int estimatedSoft2 = battleMediator.BattleVO.LootableResources.Get(ResourceType.Soft2);

				soft1Label.text = estimatedSoft1.ToFormattedPrice();
				soft2Label.text = estimatedSoft2.ToFormattedPrice();

				// Walks the existing icon slots. Slots past the hero count are hidden, and heroes
				// past the slot count get no icon.
				for (int i = 0, l = heroesIcons.childCount; i < l; ++i)
				{
					if (i < heroesController.Units.Count)
					{
						HeroVO heroVO = heroesController.Units[i].HeroVO;
						heroesIcons.GetChild(i).GetComponent<RawImage>().texture = resourcesManager.GetResourceById<Texture2D>(heroVO.IconId);
					}
					else
					{
						heroesIcons.GetChild(i).gameObject.SetActive(false);
					}
				}

				// For example, 5 allowed scouts with a counter of 3 leaves 2; a counter of 7 would
				// give -2, which is clamped to 0.
				scoutChanceRemaining = Math.Max(0, gameDataModel.GameConfigs.NextScoutsAllowed - battleModel.BattleCounter);
				nextCounterLabel.text = string.Format("x {0}", scoutChanceRemaining);

				// Only switches to the disabled sprite; nothing in this class switches it back.
				if (scoutChanceRemaining <= 0)
					nextScoutButtonBackground.sprite = disabledNextScoutTexture;

				// If the icon key is missing, the minion level group is hidden rather than shown
				// with an old sprite.
				if (resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvp", out minionSprite))
				{
					defensiveMinionLevelGroup.SetActive(true);
					defensiveMinionIcon.sprite = minionSprite;
					defensiveMinionLevelLabel.text = battleMediator.BattleVO.DefensiveMinionsLevel.ToString();
				}
				else
				{
					defensiveMinionLevelGroup.SetActive(false);
				}
			}
			else if (battleModel.BattleMode == BattleMode.Operation)
			{
				ActivatePVOTestScoutGroup();
				lootGroup.SetActive(true);
				int estimatedSoft1 = battleMediator.BattleVO.LootableResources.Get(ResourceType.Soft1);
				int estimatedSoft2 = battleMediator.BattleVO.LootableResources.Get(ResourceType.Soft2);

				soft1Label.text = estimatedSoft1.ToFormattedPrice();
				soft2Label.text = estimatedSoft2.ToFormattedPrice();

				if (resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvo", out minionSprite))
				{
					defensiveMinionLevelGroup.SetActive(true);
					defensiveMinionIcon.sprite = minionSprite;
					defensiveMinionLevelLabel.text = battleMediator.BattleVO.DefensiveMinionsLevel.ToString();
				}
				else
				{
					defensiveMinionLevelGroup.SetActive(false);
				}
			}
			else if (battleMediator.BattleType == BattleType.PVE)
			{
				ActivatePVETestScoutGroup();
				lootGroup.SetActive(true);
				int estimatedSoft1 = battleMediator.BattleVO.LootableResources.Get(ResourceType.Soft1);
				int estimatedSoft2 = battleMediator.BattleVO.LootableResources.Get(ResourceType.Soft2);

				soft1Label.text = estimatedSoft1.ToFormattedPrice();
				soft2Label.text = estimatedSoft2.ToFormattedPrice();

				if (resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pve", out minionSprite))
				{
					defensiveMinionLevelGroup.SetActive(true);
					defensiveMinionIcon.sprite = minionSprite;
					defensiveMinionLevelLabel.text = battleMediator.BattleVO.DefensiveMinionsLevel.ToString();
				}
				else
				{
					defensiveMinionLevelGroup.SetActive(false);
				}
			}
			else if (battleMediator.BattleType == BattleType.Test && playerModel.UserStatus != UserStatus.InFTUE)
			{
				ActivatePVETestScoutGroup();
				lootGroup.SetActive(false);
				if (resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvp", out minionSprite))
				{
					defensiveMinionLevelGroup.SetActive(true);
					defensiveMinionIcon.sprite = minionSprite;
					defensiveMinionLevelLabel.text = battleMediator.BattleVO.DefensiveMinionsLevel.ToString();
				}
				else
				{
					defensiveMinionLevelGroup.SetActive(false);
				}
			}

			// Resizing is deferred to a coroutine because the second layout pass must wait one
			// frame.
			StartCoroutine(SizeLootContent());
		}
		/// <summary>
		/// Lays out the loot content first, waits one frame so its new size is applied, then lays
		/// out the right column around that size.
		/// </summary>
		private IEnumerator SizeLootContent()
		{
			lootContentSizeFitter.SetLayoutVertical();
			yield return null;
			rightGroupVerticalLayout.SetLayoutVertical();
		}
		/// <summary>
		/// Hides the trophy and destruction containers and shows the minion level group.
		/// ActivatePVOTestScoutGroup has the same body.
		/// </summary>
		private void ActivatePVETestScoutGroup()
		{
			victoryTrophiesContainer.SetActive(false);
			defeatTrophiesContainer.SetActive(false);
			defensiveMinionLevelGroup.SetActive(true);
			destructionContainer.SetActive(false);
		}
		private void ActivatePVOTestScoutGroup()
		{
			victoryTrophiesContainer.SetActive(false);
			defeatTrophiesContainer.SetActive(false);
			defensiveMinionLevelGroup.SetActive(true);
			destructionContainer.SetActive(false);
		}
		/// <summary>
		/// Buttons must exist before GameReady, because GameReady loops over heroButtonDict to set
		/// each button's feedback parent.
		/// </summary>
		void Init()
		{
			GenerateHeroButtons();
			UpdateInfo();
			FillBattleInfos();
			GameReady();
		}
		/// <summary>
		/// Picks the star sprite set and the defensive wave icon by battle type: 0 for PVP, Test
		/// and any other type; 1 for PVE and FTUE; 2 for PVE in Operation mode. It unsubscribes
		/// itself at the end, so it runs once per HUD.
		/// </summary>
		void ActivateBattleMode()
		{
			Sprite newSprite;
			int typeStar = 0;

			switch (battleMediator.BattleType)
			{
				case BattleType.PVP:
					typeStar = 0;
					resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvp", out newSprite);
					break;
				case BattleType.PVE:
					if (battleModel.BattleMode == BattleMode.Operation)
					{
						typeStar = 2;
						resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvo", out newSprite); ;
					}
					else
					{
						typeStar = 1;
						resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pve", out newSprite);
					}
					break;
				case BattleType.FTUE:
					typeStar = 1;
					resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pve", out newSprite);
					break;
				case BattleType.Test:
					typeStar = 0;
					resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvp", out newSprite);
					break;
				default:
					resourcesManager.AssetResources.Icons.TryGetValue("rc_ui_minimap_pigspawn_pvp", out newSprite);
					break;
			}
			for(int i=0; i < FullStars.Length; i++)
			{
				FullStars[i].sprite = starTypes[typeStar];
			}

			defensiveWaveImage.sprite = newSprite;
			defensiveWaveOverlay.sprite = newSprite;
			hideScoutInformations.Fire();

			rightGroup.SetActive(true);
			topContainer.SetActive(true);
			nameIntroGroup.SetActive(false);
			scoutGroup.SetActive(false);
			battleGroup.SetActive(true);
			destructionContainer.SetActive(true);
			lootGroup.SetActive(false);
			victoryTrophiesContainer.gameObject.SetActive(false);
			defeatTrophiesContainer.gameObject.SetActive(false);
			defensiveMinionLevelGroup.SetActive(false);

			// During the FTUE the top bar stays hidden and the destruction counter moves to its
			// FTUE position.
			if (playerModel.UserStatus == UserStatus.InFTUE)
			{
				topContainer.SetActive(false);
				destructionContainer.GetComponent<RectTransform>().anchoredPosition = FTUEdestructionContainerAnchoredPosition;
			}

			battleMediator.OnStartBattle -= ActivateBattleMode;
		}
		/// <summary>
		/// Toggles the whole HUD object; while it is inactive, Unity stops calling Update on it.
		/// </summary>
		void ShowHideBattleUISignal()
		{
			gameObject.SetActive(!gameObject.activeSelf);
		}
		/// <summary>
		/// Toggles the mediator's screen-space canvas.
		/// </summary>
		void ShowHideHealthBarSignal()
		{
			battleMediator.ScreenSpaceCanvas.gameObject.SetActive(!battleMediator.ScreenSpaceCanvas.gameObject.activeSelf);
		}
		/// <summary>
		/// Fills the intro banners and the defender panel per battle type. PVP and Test show league
		/// and trophy data; PVE hides it and picks a green or purple banner and flag by mode; FTUE
		/// uses a localized defender name.
		/// </summary>
		void FillBattleInfos()
		{
			nameIntroGroup.SetActive(false);

			introAttackerLabel.text = playerModel.UserName.Value;

			switch (battleMediator.BattleType)
			{
				case BattleType.PVP:
					LeagueVO league = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);

					leagueIcon.texture = resourcesManager.GetResourceById<Texture2D>(league.IconId);
					leagueOrderLabel.text = league.SortOrder.ToString();

					defenderNameLabel.text = battleMediator.BattleVO.DefenderName;
					introDefenderLabel.text = battleMediator.BattleVO.DefenderName;
					VictoryTrophiesLabel.text = "RC_GENERAL_PANEL_214".ToLocalizedString();
					DefeatTrophiesLabel.text = "RC_GENERAL_PANEL_215".ToLocalizedString();
					defenderBannerImage.sprite = resourcesManager.AssetResources.Icons["rc_ui_player-name-bg-red"];
					defenderThrophiesLabel.text = battleMediator.BattleVO.DefenderTrophies.ToFormattedPrice();
					potentialTrophiesGainLabel.text = battleMediator.BattleVO.PotentialTrophiesGain.ToSignedString();
					potentialTrophiesLossLabel.text = battleMediator.BattleVO.PotentialTrophiesLoss.ToSignedString();
					break;

				case BattleType.PVE:
					leagueIcon.gameObject.SetActive(false);

					// PVE defender names go through ToLocalizedString, while PVP and Test names
					// are shown as given.
					defenderNameLabel.text = battleMediator.BattleVO.DefenderName.ToLocalizedString();
					introDefenderLabel.text = battleMediator.BattleVO.DefenderName.ToLocalizedString();

					allianceNameLabel.gameObject.SetActive(false);

					victoryTrophiesContainer.SetActive(false);
					defeatTrophiesContainer.SetActive(false);

					enemyTotalTrophiesAndLeagueContainer.SetActive(false);

					if (battleModel.BattleMode == BattleMode.Operation)
					{
						defenderBannerImage.sprite = resourcesManager.AssetResources.Icons["rc_ui_player-name-bg-green"];
						allianceIcon.sprite = resourcesManager.GetResourceById<Sprite>(gameDataModel.GameConfigs.PVOFlagId);
					}
					else
					{
						defenderBannerImage.sprite = resourcesManager.AssetResources.Icons["rc_ui_player-name-bg-purple"];
						allianceIcon.sprite = resourcesManager.GetResourceById<Sprite>(gameDataModel.GameConfigs.PVEFlagId);
					}
					break;

				case BattleType.Test:
					LeagueVO league2 = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
					leagueIcon.texture = resourcesManager.GetResourceById<Texture2D>(league2.IconId);
					leagueOrderLabel.text = league2.SortOrder.ToString();

					defenderNameLabel.text = battleMediator.BattleVO.DefenderName;
					introDefenderLabel.text = battleMediator.BattleVO.DefenderName;
					defenderThrophiesLabel.text = battleMediator.BattleVO.DefenderTrophies.ToFormattedPrice();

					victoryTrophiesContainer.SetActive(false);
					defeatTrophiesContainer.SetActive(false);
					defenderBannerImage.sprite = resourcesManager.AssetResources.Icons["rc_ui_player-name-bg-red"];
					break;

				case BattleType.FTUE:
					introDefenderLabel.text = "RC_GENERAL_UI_013".ToLocalizedString();
					defenderBannerImage.sprite = resourcesManager.AssetResources.Icons["rc_ui_player-name-bg-purple"];
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Creates one button per hero with tag InGameHeroButton_i. It wires the skill events to
		/// both the hero button and the shared unique skill button, and wires damage events to the
		/// hero button. Passing false to SetParent keeps the button's local layout values under the
		/// holder. The unique skill button starts with the first hero's spell and updates as heroes
		/// are selected.
		/// </summary>
		void GenerateHeroButtons()
		{
			for (int i = 0; i < heroesController.Units.Count; i++)
			{
				UnitAI unit = heroesController.Units[i];

				HeroButton heroButton = heroButtonFactory.Create();
				heroButton.GetComponent<BriroTiaButton>().Tag = String.Format("InGameHeroButton_{0}", i);
				heroButton.Init(unit, unit.GetCachedItemComponent<ISkillComponent>(), buttonHeroDisplayOverGroup.transform);
				heroButtonDict.Add(unit, heroButton);
				heroButton.Clicked += OnHeroClicked;

				ISkillComponent skillReceiver = unit.GetCachedItemComponent<ISkillComponent>();
				if (skillReceiver != null)
				{
					skillReceiver.OnSkillCooldownElapsed += heroButton.ApplySkillReadyEffect;
					skillReceiver.OnSkillActivated += heroButton.OnSkillActivated;
					skillReceiver.OnSkillActivated += uniqueSkillButton.UnitSkillComponent_OnSkillActivated;
					skillReceiver.OnSkillCooldownElapsed += uniqueSkillButton.UnitSkillComponent_OnSkillCooldownElapsed;
				}
				IDefensiveComponent defensiveReceiver = unit.GetCachedItemComponent<IDefensiveComponent>();
				if (defensiveReceiver != null)
				{
					defensiveReceiver.OnReceived += heroButton.OnDamageReceived;
				}
				heroButton.transform.SetParent(heroButtonHolder, false);
			}
			heroesController.OnHeroSelected += uniqueSkillButton.UpdateButton;
			if (heroesController.Units.Count > 0)
				uniqueSkillButton.Init(heroesController.Units[0].SpellIcon, heroesController.Units[0].GetCachedItemComponent<ISkillComponent>());

		}
		/// <summary>
		/// Clears every button first and then sets the clicked one, so at most one button shows as
		/// selected; the unit must be a key in heroButtonDict.
		/// </summary>
		void OnHeroClicked(UnitAI unit)
		{
			foreach (UnitAI key in heroButtonDict.Keys)
			{
				UnselectHeroButton(key);
			}
			SelectHeroButton(unit);
			heroesController.SelectHero(unit);
		}
		void SelectHeroButton(UnitAI unit)
		{
			HeroButton selectedButton = heroButtonDict[unit];
			selectedButton.SetButtonState(true);
		}
		void UnselectHeroButton(UnitAI unit)
		{
			HeroButton selectedButton = heroButtonDict[unit];
			selectedButton.SetButtonState(false);
		}
		/// <summary>
		/// endGameType is set before EndGame so that OnGameOver reads Retreat when it picks the
		/// sound.
		/// </summary>
		public void OnRetreat()
		{
			doUpdateSurrender = false;
			surrenderButton.SetActive(true);

			battleMediator.endGameType = EndGameType.Retreat;
			battleMediator.EndGame(false);
		}
		public void OnAutoPlay()
		{
			battleMediator.UseAutoPlay();
		}
		/// <summary>
		/// Plays the end sound matching endGameType and shows the victory or defeat popup. It then
		/// clamps the trophy change so the count never goes below zero. For example, with 20
		/// trophies and -30, 20 - 30 &lt; 0, so the change becomes -20 and the total 0; with +15
		/// the total becomes 35.
		/// </summary>
		void OnGameOver(BattleResultVO battleResult)
		{

			GameObject dummyGameObject = new GameObject();
			Transform dummyTransform = dummyGameObject.transform;

			// Rewinding sends both timer pulses back to their start, restoring the text to its
			// original size.
			gameAlertSequence.Rewind();
			ScoutAlertSequence.Rewind();
			switch (battleMediator.endGameType)
			{
				case EndGameType.Victory:
					audioManager.PlaySound(AudioList.VictoryScreenAppear);
					break;
				case EndGameType.Death:
					audioManager.PlaySound(AudioList.DefeatScreenAppear);
					break;
				case EndGameType.TimeOut:
					audioManager.PlaySound(AudioList.TimesUpAppear);
					audioManager.PlaySound(AudioList.DefeatScreenAppear);
					break;
				case EndGameType.Retreat:
					audioManager.PlaySound(AudioList.DefeatScreenAppear);
					break;
			}

			if (battleResult.IsVictory)
			{
				ShowVictory(battleResult);
			}
			else
			{
				ShowDefeat(battleResult);
			}

			int predictedTrophies = playerModel.TrophiesCount + battleResult.Trophies >= 0 ? battleResult.Trophies : -playerModel.TrophiesCount;
			playerModel.OldTrophiesCount = playerModel.TrophiesCount;
			playerModel.TrophiesCount = playerModel.TrophiesCount + predictedTrophies;
		}

		/// <summary>
		/// The popup type becomes FTUE whenever the player is in the FTUE. A defeat passes empty
		/// loot and 0 reward tokens.
		/// </summary>
		void ShowDefeat(BattleResultVO battleResultVO)
		{
			BattleType battleType = battleMediator.BattleType;
			if (playerModel.UserStatus == UserStatus.InFTUE)
				battleType = BattleType.FTUE;

			showBattleResultPopupCommand.Fire(
				new BattleResultPopupInfoVO(
					battleModel.BattleMode,
					false,
					new ResourcesVO(),
					battleResultVO.Trophies,
					starWon,
					battleMediator.DestroyedBuildingPercent,
					battleResultVO.Crates,
					battleResultVO.Rewards,
					battleResultVO.Experience,
					battleResultVO.IsMaxRewards,
					battleMediator.BattleVO.RewardHeroId,
					0
				),
				battleType
			);
		}

		/// <summary>
		/// Same popup as ShowDefeat, but with the looted resources and the reward token amount.
		/// </summary>
		void ShowVictory(BattleResultVO battleResultVO)
		{
			BattleType battleType = battleMediator.BattleType;
			if (playerModel.UserStatus == UserStatus.InFTUE)
				battleType = BattleType.FTUE;

			showBattleResultPopupCommand.Fire(
				new BattleResultPopupInfoVO(
					battleModel.BattleMode,
					true,
					battleResultVO.LootedResources,
					battleResultVO.Trophies,
					starWon,
					battleMediator.DestroyedBuildingPercent,
					battleResultVO.Crates,
					battleResultVO.Rewards,
					battleResultVO.Experience,
					battleResultVO.IsMaxRewards,
					battleMediator.BattleVO.RewardHeroId,
					battleMediator.BattleVO.RewardTokenAmount
				),
				battleType
			);
		}
		/// <summary>
		/// Swaps the timer for the surrender button. Because doUpdateSurrender is now true,
		/// ShouldShowBattletimer returns false (unless the tutorial forces the timer), so Update
		/// does not bring the timer back until UpdateInfo's countdown ends.
		/// </summary>
		public void OnClickTimer()
		{
			doUpdateSurrender = true;
			surrenderTimer = displaySurrenderTime;
			timerButton.SetActive(false);
			surrenderButton.SetActive(true);
		}
		/// <summary>
		/// DestroyedBuildingPercent is compared as a fraction: 0.5 earns the first star and 1 the
		/// second. Both can fire in one frame, for example on a jump to 1.0, filling slots starWon
		/// and starWon + 1.
		/// </summary>
		void VerifyBuildingPercentage()
		{
			if (!starsAcquired[0] && battleMediator.DestroyedBuildingPercent >= 0.5f)
			{
				PlayStarAnimation(starWon);
				audioManager.PlaySound(AudioList.FirstStarAcquired);
				starsAcquired[0] = true;
				starWon++;
			}
			if (!starsAcquired[1] && battleMediator.DestroyedBuildingPercent >= 1f)
			{
				PlayStarAnimation(starWon);
				audioManager.PlaySound(AudioList.SecondStarAcquired);

				starsAcquired[1] = true;
				starWon++;
			}
		}
		/// <summary>
		/// The main-building star can come first, in which case it fills slot 0, because the slot
		/// follows starWon and not starsAcquired.
		/// </summary>
		public void OnMainDestroyed()
		{
			if (!starsAcquired[2])
			{
				PlayStarAnimation(starWon);
				audioManager.PlaySound(AudioList.ThirdStarAcquired);
				starsAcquired[2] = true;
				starWon++;
			}
		}
		/// <summary>
		/// The parameter hides the field of the same name, and the lambda captures this parameter,
		/// so the matching empty star is hidden even if starWon changes later. The star grows to 4×
		/// while fading in, shrinks to 1× while moving onto its empty star, then bounces to 1.5×
		/// and back before the empty star is hidden.
		/// </summary>
		void PlayStarAnimation(int starWon)
		{
			FullStars[starWon].gameObject.SetActive(true);
			Sequence dotweenSequence = DOTween.Sequence();
			dotweenSequence.Append(FullStars[starWon].rectTransform.DOScale(4f, 0.5f)).Join(FullStars[starWon].DOFade(1.0f, 0.3f)).Append(
				FullStars[starWon].rectTransform.DOScale(1f, 0.5f)).Join(FullStars[starWon].rectTransform.DOLocalMove(EmptyStars[starWon].rectTransform.localPosition, 0.5f)).
				Append(FullStars[starWon].rectTransform.DOScale(1.5f, 0.5f)).Append(FullStars[starWon].rectTransform.DOScale(1f, 0.5f)).
				OnComplete(() =>
				{
					EmptyStars[starWon].gameObject.SetActive(false);
				});
		}
		/// <summary>
		/// Counts down the surrender display. When it drops below zero, it hides the surrender
		/// button and restores the timer button if the timer should be shown.
		/// </summary>
		private void UpdateInfo()
		{
			if (doUpdateSurrender)
			{
				surrenderTimer -= Time.deltaTime;
				if (surrenderTimer < 0)
				{
					doUpdateSurrender = false;
					surrenderButton.SetActive(false);
					timerButton.SetActive(ShouldShowBattletimer());
				}
			}
		}
	}
}
