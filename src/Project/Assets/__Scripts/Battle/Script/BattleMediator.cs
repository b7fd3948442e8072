/*
 * Runs one battle scene from request to result. Initialize blocks the screen, picks the battle
 * type and either asks the server for a battle or, under the test-defenses cheat, builds one from
 * the player's own map a frame later. OnFindBattle builds the map, and OnMapCreated wires the
 * controllers, preloads pools and hooks every building's destruction. The camera then pans or
 * scouts, PlayIntro lands the transporter, and StartBattle runs after the landing animation.
 * Update ticks the battle timer while IsGameRunning is true, and EndGame clears that flag once,
 * counts stars and sends the end request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using DG.Tweening;
using Zenject;
using UniRx;

namespace BriroTia
{
    public class BattleMediator : MonoBehaviour, IInitializable
    {
        /// <summary>
        /// Star count that a won Campaign, Operation or PVP battle must reach in EndGame before the
        /// reach-achievement signal fires.
        /// </summary>
        private const int MINIMUM_STAR_TO_WIN_BATTLE_ACHIEVEMENT = 2;
        /// <summary>
        /// Raised at the end of OnMapCreated, after OnMapReady, with a null EventArgs.
        /// </summary>
        public event EventHandler OnMapCreatedEvent;

        public System.Action OnMapReady;
        public System.Action OnPlayIntro;
        public System.Action OnStartBattle;
        public System.Action OnMainDestroyed;
        public System.Action OnAutoPlayUpdated;

        public MapBehaviour CurrentMap { get; private set; }
        
        public BuildingAI MainBuilding { get; private set; }
        public BattleVO BattleVO { get; private set; }
        /// <summary>
        /// Reads through CurrentMap, so it is only usable after OnFindBattle has assigned a map.
        /// </summary>
        public IEnumerable<BuildingAI> Buildings { get { return CurrentMap.Buildings; } }
        public BattleType BattleType { get; private set; }

        /// <summary>
        /// A fraction from 0 to 1, not a percent: 3 destroyed of 6 counted buildings gives 0.5.
        /// With no counted buildings it returns 0 instead of dividing by zero. The main building is
        /// left out of both counts.
        /// </summary>
        public float DestroyedBuildingPercent { get { return buildingsCount == 0 ? 0 : (float)destroyedBuildingsCount / (float)buildingsCount; } }
        /// <summary>
        /// A fraction of 0.5 or more earns the second star in EndGame.
        /// </summary>
        private const float PERCENTAGE_OF_DESTRUCTION_NEEDED_TO_WIN = 0.5f;

        public float TimerScoutMode { get { return timerScoutMode; } }

        private static BattleMediator instance;
        /// <summary>
        /// Assigned in Awake and set back to null in OnDestroy, so it is null outside this
        /// component's lifetime.
        /// </summary>
        public static BattleMediator Instance { get { return instance; } }

        public float TransporterAnimationClipTime { get; private set; }

        private void Awake()
        {   
            instance = this;

            // Map clicks stay locked until UnlockScreen runs after the loading transition
            // finishes.
            LockMapClick = true;
        }

        private void Start()
        {
            // The camera that renders the screen-space canvas. OnShowFloatingText uses it to turn
            // screen points back into canvas world positions.
            UICamera = ScreenSpaceCanvas.GetComponentInParent<Camera>();
        }

        /// <summary>
        /// Stays Vector3.zero if the map has no spawn point. Otherwise OnMapCreated sets it to the
        /// map's first one.
        /// </summary>
        public Vector3 SpawnPoint = Vector3.zero;
        /// <summary>
        /// Subtracted from SpawnPoint when PlayIntro places the transporter.
        /// </summary>
        [SerializeField] private Vector3 offsetTransporterSpawnPoint;
        [SerializeField] private Vector3 heroSpawnPointTarget;

        // value to add to the command center position on zoom ;
        [SerializeField] private float zOffsetCommandCenterOnZoom = 0;

        // UI
        [SerializeField] private BattleHudMediator battleHudMediator;
        [SerializeField] private MinimapController minimapController;

        public Transform ScreenSpaceCanvas;

        public EndGameType endGameType;

        /// <summary>
        /// Passed to ZoomTo once the map is created, before any camera flight starts.
        /// </summary>
        const float ZOOM_OVERVIEW = 0;

        // Referencing zoom set in BattleBuildingCommandCenter.prefab's MB_RotationMove component
        const float ZOOM_TO_REMOVE_ON_END_BATTLE = 0.33f;

        [Inject] private BuildingHealthBar.Factory buildingHealthBarFactory;

        /// <summary>
        /// Size given to the health bar of each building other than the main building.
        /// </summary>
        public Vector2 towerHealthBarSize;
        [SerializeField] private Vector2 allyTroopsHealthBarSize;
        [SerializeField] private Vector2 enemiesTroopsHealthBarSize;

        [Inject] private FloatingText.Pool FloatingTextPool;

        [Inject] private LoadBattleSceneCommand loadBattleSceneCommand;
        [Inject] private StartBattleCommand startBattleCommand;
        [Inject] private FindBattleCommand findBattleCommand;
        [Inject] private EndBattleCommand endBattleCommand;
        [Inject] private GameDataModel gameDataModel;
        [Inject] private PVEMissionsModel pVEMissionsModel;
        [Inject] private BattleModel battleModel;
        [Inject] private ServerModel serverModel;
        [Inject] private PlayerModel playerModel;
        [Inject] private MapModel mapModel;
        [Inject] private MothershipModel mothershipModel;

        // Achievements
        [Inject] ModelSignal.UpdateReachAchivement UpdateReachAchivementTrigger;

        [Inject] BattleSignal.UpdateBuildingInvincibilitySignal updateBuildingInvincibilitySignal;
        [Inject] BattleSignal.EndBattleResultReceivedSignal endBattleResultReceivedSignal;
        [Inject] BattleSignal.EndBattleResultWaitingSignal endBattleResultWaitingSignal;
        [Inject] BattleSignal.UpdateAutoPlaySignal updateAutoPlaySignal;
        [Inject] BattleSignal.FloatingTextSignal floatingTextSignal;
        [Inject] BattleSignal.LoadingOverSignal loadingOverSignal;
        [Inject] BattleSignal.UpdateTimerSignal updateTimerSignal;
        [Inject] BattleSignal.FindBattleSignal findBattleSignal;

        [Inject] TutorialSignal.EnterCombatSignal tutorialEnterCombatSignal;
        [Inject] TutorialSignal.CombatIntroOverSignal combatIntroOverSignal;
        [Inject] TutorialSignal.CombatOverSignal tutorialCombatOverSignal;
        [Inject] TutorialSignal.AttackTargetSignal tutorialAttackTargetSignal;
        [Inject] TutorialSignal.DestroyTargetSignal tutorialDestroyTargetSignal;

        [Inject] TutorialSignal.CloseTutorialPopup closeTutorialPopup;

        [Inject] UISignal.BlockScreenSignal blockScreenSignalTrigger;

        [Inject] VisualEffectManager visualEffectManager;
        [Inject] LoadingTransition loadingTransition;
        [Inject] DiContainer container;

        [Inject] GlobalResourcesManager globalResourcesManager;
        [Inject] DefensiveHeroController defensiveHeroController;
        public DefensiveHeroController DefensiveHeroController { get { return defensiveHeroController; } }

        [Inject] PathfindingController pathfindingController;
        public PathfindingController PathfindingController { get { return pathfindingController; } }

        public BattleHudMediator BattleHudMediator { get { return battleHudMediator; } }

        [Inject] MinionsController minionsController;
        public MinionsController MinionsController { get { return minionsController; } }

        [Inject] HeroesController heroesController;
        public HeroesController HeroesController { get { return heroesController; } }

        [Inject] CameraController cameraController;
        public CameraController CameraController { get { return cameraController; } }   

        [Inject] TutorialManager tutorialManager;
        [Inject] AudioManager audioManager;
        [Inject] GameManager gameManager;

        [Inject] private Zendenor.IAnalyticsManager analyticsManager;


        /// <summary>
        /// Set to the full battle duration when the map is created. While the battle runs,
        /// UpdateEndGameTimer keeps it at the remaining seconds.
        /// </summary>
        public float TimerCurrentGame { get; private set; }

        /// <summary>
        /// Positions and levels of heroes that died, sent with the end-battle request.
        /// </summary>
        List<TombstoneVO> tombstones;

        private AnimatorTransporter transporter;
        private Camera UICamera;

        private string ambienceSFXName;
        private string musicName;
        /// <summary>
        /// Real time when StartBattle ran. UpdateEndGameTimer measures elapsed time from it.
        /// </summary>
        private float battleStartTime = 0;
        /// <summary>
        /// Seconds of scouting left in PVP. When it reaches zero, UpdateScoutTimer starts the
        /// intro.
        /// </summary>
        private float timerScoutMode = 0;
        private int destroyedBuildingsCount = 0;
        private int buildingsCount = 0;

        /// <summary>
        /// True for Test, PVE and FTUE until the camera flight ends. While true, clicks steer the
        /// flight and the scout timer does not tick.
        /// </summary>
        private bool isAutomaticPanningActivated = false;
        private bool isUpdateScootNeeded = false;
        private bool isMBDestroyed = false;

        /// <summary>
        /// Gates both the click check in Update and OnMapClick.
        /// </summary>
        public bool LockMapClick
        {
            get
            {
                return lockMapClick;
            }
            set
            {
                lockMapClick = value;
            }
        }
        private bool lockMapClick = false;
        public bool AutoPlayActivated { get; private set; }
        public bool IsGameRunning { get; private set; }

        /// <summary>
        /// The battle timer and minion waves advance only while IsGameRunning is true.
        /// Camera-flight clicks and scouting are mutually exclusive through the if/else.
        /// </summary>
        private void Update()
        {
            if (IsGameRunning)
            {
                UpdateEndGameTimer();
                minionsController.UpdateMinionWave();
            }

            if (isAutomaticPanningActivated)
            {
                // A click on a UI button is ignored so it does not also cut the camera flight
                // short.
                if (!LockMapClick && Input.GetMouseButtonDown(0) && !cameraController.IsUIButton())
                {
                    UpdateAutomaticPanning();
                }
            }
            else if (isUpdateScootNeeded)
            {
                UpdateScoutTimer();
            }
        }

        /// <summary>
        /// Removes the same handlers Initialize and StartBattle added, and those set on heroes by
        /// CreateHeros, so the signals do not call into a destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            if (cameraController.ClickOnTheMap != null)
            {
                cameraController.ClickOnTheMap -= OnMapClick;
            }
            findBattleSignal -= OnFindBattle;
            floatingTextSignal -= OnShowFloatingText;
            closeTutorialPopup -= PlayIntro;
            updateBuildingInvincibilitySignal -= OnUpdateBuildingInvincibilitySignal;
            updateAutoPlaySignal -= UseAutoPlay;
            updateTimerSignal -= UpdateTimer;

            foreach (UnitAI unit in heroesController.Units){
                if (unit != null) {
                    unit.GetComponent<Zendenor.IDefensiveComponent>().OnDestroyed -= RemoveDeadUnit;
                }
            }

            minionsController.OnDestroy();
            pathfindingController.OnDestroy();
            instance = null;

            globalResourcesManager.UnloadPools();
       }

        /// <summary>
        /// Called by the Zenject container. It blocks the screen, which stays blocked until
        /// UnlockScreen. findBattleSignal is subscribed before SetBattleType, so a listener is in
        /// place when the test path fires that signal from its coroutine.
        /// </summary>
        public void Initialize()
        {
            blockScreenSignalTrigger.Fire(true);

            tombstones = new List<TombstoneVO>();
            isAutomaticPanningActivated = false;
            isUpdateScootNeeded = false;
            AutoPlayActivated = false;
            isMBDestroyed = false;

            findBattleSignal += OnFindBattle;
            updateBuildingInvincibilitySignal += OnUpdateBuildingInvincibilitySignal;

            minionsController.SetSpawnWaveReady();

            SetBattleType();

            heroesController.SetScreenSpaceCanvas(ScreenSpaceCanvas);

            floatingTextSignal += OnShowFloatingText;

            closeTutorialPopup += PlayIntro;

            updateAutoPlaySignal += UseAutoPlay;

            updateTimerSignal += UpdateTimer;
        }

        /// <summary>
        /// The cases are checked in order: the test-defenses cheat wins, then a requested PVE map
        /// (above -1), then PVP. Only PVP leaves automatic panning off, because PVP starts with a
        /// scouting phase instead.
        /// </summary>
        private void SetBattleType()
        {
            if (gameDataModel.Cheat.testDefenses)
            {
                isAutomaticPanningActivated = true;
                BattleType = BattleType.Test;

                StartCoroutine(DelayedFindBattleSignal());
            }
            else if(battleModel.RequestedPVE > -1)
            {
                isAutomaticPanningActivated = true;
                // A requested PVE map counts as FTUE while the player is still in the first-time
                // flow.
                if (playerModel.UserStatus == UserStatus.InFTUE)
                {
                    BattleType = BattleType.FTUE;
                }
                else
                {
                    BattleType = BattleType.PVE;
                }

                // Sends the requested map id, the revenge report id and the current battle mode.
                findBattleCommand.Fire(new FindBattleRequestVO(battleModel.RequestedPVE, battleModel.RevengeReportId, battleModel.BattleMode));
                
            }
            else
            {
                BattleType = BattleType.PVP;
                // PVP asks with map id -1 and forces the PVP mode, whatever battleModel.BattleMode
                // holds.
                findBattleCommand.Fire(new FindBattleRequestVO(-1, battleModel.RevengeReportId, BattleMode.PVP));
            }
        }

        /// <summary>
        /// Handles the found battle. It stores the battle data and keeps the game stopped, then
        /// creates the map; the rest of the setup continues in OnMapCreated.
        /// </summary>
        private void OnFindBattle(BattleVO battleVO)
        {
            BattleVO = battleVO;
            IsGameRunning = false;

            minionsController.Init(ScreenSpaceCanvas, RemoveDeadDefensiveMinion, allyTroopsHealthBarSize, enemiesTroopsHealthBarSize, battleVO);

            //Preload minimatp details for UI
            minimapController.Preload();

            // Scout time left is the configured time minus the seconds since the server-side scout
            // start. With a configured 30, a current time of 110 and a ScoutTime of 100, it is 30
            // - 10 = 20. A ScoutTime in the future counts as 0 elapsed, and a value below zero
            // starts the intro on the first scout tick.
            timerScoutMode = gameDataModel.GameConfigs.BattleScoutTime - Mathf.Max(serverModel.UTCTime.Value - battleVO.ScoutTime, 0);

            GameObject mapPrefab = container.InstantiatePrefab(globalResourcesManager.AssetResources.MapTemplate.gameObject);
            CurrentMap = mapPrefab.GetComponent<MapBehaviour>();
            // Subscribed before Init so the handler is in place whenever Init raises the event.
            CurrentMap.OnMapCreated += OnMapCreated;

            var env = gameDataModel.EnvironmentModel.Get(battleVO.EnvironmentId);
            ambienceSFXName = env.AmbienceLoopName;
            musicName = env.BattleMusicName;

            CurrentMap.Init(battleVO.Map, env);
        }

        /// <summary>
        /// Waits one frame before starting the ambience loop and the music chosen from the
        /// environment in OnFindBattle.
        /// </summary>
        IEnumerator PlayAudio()
        {
            yield return null;

            audioManager.PlaySound(ambienceSFXName);
            audioManager.PlayMusic(musicName);
        }

        private void OnMapCreated()
        {
            StartCoroutine(PlayAudio());
            // Unsubscribes itself so the setup below runs once per map.
            CurrentMap.OnMapCreated -= OnMapCreated;

            // Reset here because CompleteBuildingsInit recounts the buildings from scratch.
            buildingsCount = 0;
            destroyedBuildingsCount = 0;

            pathfindingController.SetCurrentMap(CurrentMap);

            if (CurrentMap.UserMap.SpawnPoints.Count > 0)
            {
                SpawnPoint = CurrentMap.UserMap.SpawnPoints[0];
            }
            else
            {
                Debug.LogError("Should have at least one spawn point to spawn offensives heroes and minions");
            }

            heroesController.OnMapCreated(CurrentMap, this.BattleVO.OffensiveStoneLevel, SpawnPoint, heroSpawnPointTarget);
            heroesController.CreateHeros(RemoveDeadUnit);

            transporter = container.InstantiatePrefabForComponent<AnimatorTransporter>(globalResourcesManager.GetResourceById<GameObject>(gameDataModel.GameConfigs.TransporterId));
            // Parks the transporter far off-screen until PlayIntro moves it to the spawn point.
            transporter.transform.position = new Vector3(999, 999, 999);

            // Must run before the next lines, since it assigns MainBuilding from the map slots.
            CompleteBuildingsInit();

            RagnaDefensiveComponent mb_defensiveComponent = MainBuilding.GetComponent<RagnaDefensiveComponent>();
            Vector3 mb_walkToPoint = mb_defensiveComponent.transform.position;
            // Minions walk to the main building's first walk-to point, or to its position if it
            // lists none.
            if (mb_defensiveComponent.WalkToPoints.Count > 0) {
                mb_walkToPoint = mb_defensiveComponent.WalkToPoints[0];
            }

            minionsController.OnMapCreated(CurrentMap, SpawnPoint, mb_walkToPoint, mb_defensiveComponent, MainBuilding);

            CurrentMap.Scan();

            // The timer shows the full duration until StartBattle begins counting down.
            TimerCurrentGame = this.BattleVO.Duration;

            ConstraintToMapSize constraintToMapSize = cameraController.GetComponent<ConstraintToMapSize>();
            if (constraintToMapSize != null)
            {
                StartCoroutine(constraintToMapSize.Refresh(CurrentMap));
            }

            if (OnMapReady != null)
            {
                OnMapReady();
            }

            if(OnMapCreatedEvent != null)
            {
                OnMapCreatedEvent(this, null);
            }

            if(gameDataModel.GameConfigs.FirstSpawnEffectId != -1)
            {
                visualEffectManager.InstantiatePool(gameDataModel.GameConfigs.FirstSpawnEffectId, 1);
            }

            cameraController.ZoomTo(ZOOM_OVERVIEW);

            // PVP skips the flight and goes straight to free camera and the scout timer. Other
            // types fly from the main building to the spawn point, and StopAutomaticPanning runs
            // when the movement finishes.
            if (BattleType == BattleType.PVP)
            {
                isUpdateScootNeeded = true;
                StopAutomaticPanning();
            }
            else
            {
                cameraController.MovementFinished += StopAutomaticPanning;
                cameraController.FlyTo(MainBuilding != null ? MainBuilding.transform.position : Vector3.zero, SpawnPoint, BattleVO.PanDuration, 0.5f, Ease.InOutCubic);     
            }

            loadingOverSignal.Fire();
            // Clicks and the screen unlock only after the loading transition's out-animation
            // completes.
            loadingTransition.OnOutCompleted += UnlockScreen;
        }

        /// <summary>
        /// Goes through every map slot and skips empty ones. For each building it preloads pools
        /// and sounds, finds the main building, prepares spawning buildings, hooks destruction and
        /// damage events, and adds a health bar and a count for non-main buildings.
        /// </summary>
        private void CompleteBuildingsInit()
        {
            foreach (var slot in CurrentMap.Slots)
            {
                // The invincibility cheat is checked before the empty-slot skip, so it carries its
                // own null guard.
                if (gameDataModel.Cheat.isBuildingInvincible && slot.Building != null)
                {
                    slot.Building.GetComponent<Zendenor.IDefensiveComponent>().Invincibility = true;
                }

                if (slot.Building == null)
                    continue;

                globalResourcesManager.PreloadPoolByResourceId(slot.Building.BuildingVO.BuildingTemplate.DestroyedPrefabAssetId, 1, container);

                audioManager.LoadDynamicSoundGroup(slot.Building.BuildingVO.BuildingTemplate.AudioPrefabAssetId);

                if (slot.Building.BuildingVO.BuildingTemplate.Projectile != null)
                {
                    globalResourcesManager.PreloadPoolByResourceId(slot.Building.BuildingVO.BuildingTemplate.Projectile.PrefabAssetId, 1, container);
                }

                if(slot.BuildingVO.Type == BuildingType.MainBuilding)
                {
                    MainBuilding = slot.Building;
                    heroesController.SetMainBuilding(MainBuilding.transform.position.z, MainBuilding);

                    TextureUpdater textureUpdater = MainBuilding.GetComponent<TextureUpdater>();
                    if (textureUpdater != null)
                    {
                        // Operation mode passes the fixed value 4; every other mode passes the
                        // integer value of BattleType.
                        int environment = battleModel.BattleMode == BattleMode.Operation ? 4 : (int)BattleType;
                        textureUpdater.Set(environment);
                    }
                    
                    if(CurrentMap.UserMap.SpawnPoints.Count > 0)
                    {
                        // Limits camera depth to between the first spawn point's z and the main
                        // building's z minus the configured zoom offset.
                        cameraController.UpdateZBorderLimit(CurrentMap.UserMap.SpawnPoints[0].z, 
                            MainBuilding.transform.position.z - zOffsetCommandCenterOnZoom);
                    }
                }

                // Type is tested as a bit flag, so a building can be Spawning along with other
                // flags.
                if ((slot.BuildingVO.Type & BuildingType.Spawning) == BuildingType.Spawning)
                {
                    SpawnMinionOffensiveComponent spawnMinionBuilding = slot.Building.GetComponent<SpawnMinionOffensiveComponent>();
                    if (spawnMinionBuilding != null)
                    {
                        spawnMinionBuilding.Init(CurrentMap);
                    }

                    SpawnHeroOffensiveComponent spawnHeroBuilding = slot.Building.GetComponent<SpawnHeroOffensiveComponent>();
                    if (spawnHeroBuilding != null)
                    {
                        spawnHeroBuilding.Init(defensiveHeroController, slot.SlotVO, BattleVO.OffensiveStoneLevel);
                    }


                    if (slot.BuildingVO.BuildingTemplate.ProjectileId != -1)
                    {
                        // AttackValue is truncated to set the projectile pool size: 3.7 preloads 3
                        // objects.
                        int numberOfPoolObjects = (int)slot.BuildingVO.AttackValue;
                        int resourceId = gameDataModel.ProjectileModel.Get(slot.BuildingVO.BuildingTemplate.ProjectileId).PrefabAssetId;
                        globalResourcesManager.PreloadPoolByResourceId(resourceId, numberOfPoolObjects, container);

                        MinionVO minionVO =
                            gameDataModel.MinionModel.Get(gameDataModel.ProjectileModel.Get(slot.BuildingVO.BuildingTemplate.ProjectileId).ValueObjectId);

                        if (minionVO.Projectile != null)
                            globalResourcesManager.PreloadPoolByResourceId(minionVO.Projectile.PrefabAssetId, 1, container);

                        audioManager.LoadDynamicSoundGroup(minionVO.AudioPrefabAssetId);

                        minionsController.PreloadVfx(minionVO, slot.BuildingVO.Level, numberOfPoolObjects);
                    }
                }

                // OnBuildingDestroyed removes this subscription itself when the building falls.
                slot.Building.GetComponent<Zendenor.IDefensiveComponent>().OnDestroyed += OnBuildingDestroyed;
                // Only negative amounts fire the attack-target signal, with the building's id.
                slot.Building.GetComponent<Zendenor.IDefensiveComponent>().OnReceived += (sender, e) => { if (e.IssuedAmount < 0) tutorialAttackTargetSignal.Fire(slot.BuildingVO.Id); };

                // The main building gets no health bar and is not counted, so
                // DestroyedBuildingPercent covers only the other buildings.
                if (slot.BuildingVO.Type != BuildingType.MainBuilding)
                {
                    BuildingHealthBar healthBar = buildingHealthBarFactory.Create();
                    healthBar.transform.SetParent(ScreenSpaceCanvas, false);
                    healthBar.Init(slot.Building, slot.Building.healthBarAnchor);
                    healthBar.rectTransform.sizeDelta = towerHealthBarSize;

                    buildingsCount++;
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself so it runs once per loading transition.
        /// </summary>
        public void UnlockScreen()
        {
            blockScreenSignalTrigger.Fire(false);
            LockMapClick = false;
            loadingTransition.OnOutCompleted -= UnlockScreen;
        }

        /// <summary>
        /// Called directly for PVP, or from the camera's MovementFinished event after the flight.
        /// FTUE reaches neither branch unless the mode is Operation; its intro can come from
        /// closeTutorialPopup, which Initialize wires to PlayIntro. The tutorial signal fires in
        /// every case.
        /// </summary>
        private void StopAutomaticPanning()
        {
            isAutomaticPanningActivated = false;
            cameraController.MovementFinished -= StopAutomaticPanning;

            if (BattleType == BattleType.PVP)
            {
                cameraController.SetCameraMode(CameraMode.Free);
            }
            else if (BattleType == BattleType.PVE || BattleType == BattleType.Test || battleModel.BattleMode == BattleMode.Operation)
            {
                PlayIntro();
            }

            // Tutorial use this signal to determine if it is time to show a tutorial window
            tutorialEnterCombatSignal.Fire();
        }

        /// <summary>
        /// A click during the flight speeds it up in FTUE. In PVE, Test and Operation it stops the
        /// flight.
        /// </summary>
        private void UpdateAutomaticPanning()
        {
            if (BattleType == BattleType.FTUE)
            {
                cameraController.AccelerateFlyTo();
            }
            else if (BattleType == BattleType.PVE || BattleType == BattleType.Test || battleModel.BattleMode == BattleMode.Operation)
            {
                cameraController.StopFlyTo();
            }
        }

        /// <summary>
        /// Reached from the scout timer, from StopAutomaticPanning, or from the closeTutorialPopup
        /// signal. It ends scouting, lands the transporter at the spawn point with the camera
        /// following it, and schedules StartBattle for when the landing animation ends.
        /// </summary>
        public void PlayIntro()
        {
            isUpdateScootNeeded = false;

            if (OnPlayIntro != null)
            {
                OnPlayIntro();
            }

            transporter.transform.position = SpawnPoint - offsetTransporterSpawnPoint;
            transporter.StartAnimation();

            cameraController.SetCameraMode(CameraMode.FollowTarget, transporter.GetAnimatedTransform(), 3);

            // Invoke finds the method by its string name, so renaming StartBattle breaks this call
            // without a compile error.
            Invoke("StartBattle", transporter.GetLandingAnimationTimeLengh());
        }

        public void NextBattle()
        {
            loadBattleSceneCommand.Fire(false);
        }
 
        /// <summary>
        /// Does nothing unless something has subscribed to OnStartBattle; in that case
        /// IsGameRunning stays false and the timer never starts. Map clicks are only routed here,
        /// once the battle begins.
        /// </summary>
        public void StartBattle()
        {
            if (OnStartBattle != null)
            {
                cameraController.ClickOnTheMap += OnMapClick;

                cameraController.ContraintZoom();
                heroesController.StartBattle();
                OnStartBattle();

                // Analytics and the server start request are skipped only when the test-defenses
                // cheat is on while RequestedPVE is not -1.
                if (!gameDataModel.Cheat.testDefenses || battleModel.RequestedPVE == -1)
                {
                    List<int> ids = new List<int>();
                    foreach (UnitAI unit in heroesController.Units)
                    {
                        ids.Add(unit.HeroVO.Id);
                    }

                    Dictionary<string, object> customProps = new Dictionary<string, object>();
                    customProps.Add("BattleType", BattleType);
                    customProps.Add("MapId", battleModel.RequestedPVE);

                    analyticsManager.LogEvent("Start_Battle", customProps);

                    startBattleCommand.Fire(new StartBattleRequestVO(ids));
                }

                IsGameRunning = true;
                // realtimeSinceStartup ignores Time.timeScale, so the battle clock keeps running
                // at any game speed.
                battleStartTime = Time.realtimeSinceStartup;
                combatIntroOverSignal.Fire();
            }
        }

        /// <summary>
        /// The IsGameRunning guard lets only the first call through, whether it comes from a
        /// timeout, a destroyed main building or the last hero dying. A null victory counts as a
        /// defeat.
        /// </summary>
        public void EndGame(bool? victory)
        {
            if (!IsGameRunning)
                return;

            IsGameRunning = false;

            // music sfx
            audioManager.StopMusic();

            bool isVictory = victory.GetValueOrDefault(false);

            // Stars are one for victory, one for at least half destroyed, and one for all
            // destroyed. Winning with 4 of 6 buildings destroyed gives 1 + 1 + 0 = 2. Winning with
            // 6 of 6 gives 3. Losing with 6 of 6 still gives 2, but achievements are only checked
            // on victory.
            int destructionBonus = DestroyedBuildingPercent >= PERCENTAGE_OF_DESTRUCTION_NEEDED_TO_WIN ? 1 : 0;
            int destructionAllBonus = DestroyedBuildingPercent >= 1 ? 1 : 0;

            int stars = (isVictory ? 1 : 0) + destructionBonus + destructionAllBonus;

            if (isVictory)
            {
                endGameType = EndGameType.Victory;

                if (battleModel.BattleMode == BattleMode.Campaign && stars >= MINIMUM_STAR_TO_WIN_BATTLE_ACHIEVEMENT)
                {
                    // In Campaign mode the achievement fires only if the mission data for this map
                    // exists.
                    PVEMissionVO pveMissionVO = pVEMissionsModel.Get(BattleVO.PveMapId);
                    if (pveMissionVO != null)
                    {
                        UpdateReachAchivementTrigger.Fire();
                    }
                }

                if(battleModel.BattleMode == BattleMode.Operation && stars >= MINIMUM_STAR_TO_WIN_BATTLE_ACHIEVEMENT)
                {
                    UpdateReachAchivementTrigger.Fire();
                }

                if(battleModel.BattleMode == BattleMode.PVP && stars >= MINIMUM_STAR_TO_WIN_BATTLE_ACHIEVEMENT)
                {
                    UpdateReachAchivementTrigger.Fire();
                }
            }

            // Under the test cheat, no server request or zoom change happens. A local result is
            // raised one frame later instead.
            if (gameDataModel.Cheat.testDefenses) {
                StartCoroutine(DelayedEndBattleSignal(new BattleResultVO(ResultId.NONE, isVictory, false, new ResourcesVO(), new List<CrateOpeningVO>(), 0, false, 0, 0, new List<RewardVO>(), true)));
            }
            else {
                cameraController.RemoveZoom(ZOOM_TO_REMOVE_ON_END_BATTLE);

                EndBattleRequestVO request = new EndBattleRequestVO(isVictory, stars, battleModel.RequestedPVE, tombstones, 
                    DestroyedBuildingPercent, destroyedBuildingsCount, battleModel.BattleMode);

                Dictionary<string, object> customProps = new Dictionary<string, object>();
                customProps.Add("BattleType", BattleType);
                customProps.Add("IsVictory", isVictory);
                customProps.Add("Stars", stars);
                customProps.Add("MapId", battleModel.RequestedPVE);

                analyticsManager.LogEvent("End_Battle", customProps);
                
                // For map id 1, the request and the tutorial signal wait three seconds. AddTo ties
                // the timer to this component, so it is dropped if the scene object is destroyed
                // first.
                if (battleModel.RequestedPVE == 1)
                {
                    Observable.Timer(new TimeSpan(0, 0, 0, 3)).Subscribe(_ => {
                        endBattleCommand.Fire(request);
                        tutorialCombatOverSignal.Fire();
                    }).AddTo(this);
                }
                else
                {
                    endBattleCommand.Fire(request);
                    tutorialCombatOverSignal.Fire();
                }
            }

            // Fires right away, even while the request above is still waiting on its timer.
            endBattleResultWaitingSignal.Fire();
        }

        public void StopAmbienceSFX()
        {
            audioManager.StopSound(ambienceSFXName);
        }

        /// <summary>
        /// Any map click turns autoplay off and notifies listeners before the click reaches the
        /// heroes.
        /// </summary>
        public void OnMapClick(Vector3 positionClick)
        {
            if (LockMapClick)
                return;

            if (AutoPlayActivated)
            {
                DesactivateAutoPlay();
                if(OnAutoPlayUpdated != null)
                {
                    OnAutoPlayUpdated();
                }
            }

            heroesController.OnMapClick(positionClick);
        }

        /// <summary>
        /// Runs once per building, since it unsubscribes itself. A destroyed-state prefab is
        /// swapped in when one is configured. For the Main attack type the swap waits for the
        /// destroy animation's length and the phone vibrates if the player pref allows it, with 1
        /// as the default.
        /// </summary>
        private void OnBuildingDestroyed(object source, EventArgs e)
        {
            cameraController.Shake();

            var defensiveComponent = (source as Zendenor.IDefensiveComponent);
            var building = defensiveComponent.gameObject.GetComponent<BuildingAI>();
            defensiveComponent.OnDestroyed -= OnBuildingDestroyed;
            tutorialDestroyTargetSignal.Fire(building.BuildingVO.Id);

            if (building.BuildingVO.BuildingTemplate.DestroyedPrefabAssetId != -1)
            {
                if (building.buildingType == AttackTargetType.Main)
                {
                    Animation animation = building.OnDestroyAnimation;
                    StartCoroutine(SwitchBuilding(building, animation.clip.length));

                    if(PlayerPrefs.GetInt("DO_VIBRATE_MOBILE", 1) == 1)
                    {
                        Handheld.Vibrate();
                    }
                }
                else
                {
                    StartCoroutine(SwitchBuilding(building, 0));
                }
            }

            // Counts only buildings whose attack type is not Main. This feeds
            // DestroyedBuildingPercent and the request sent by EndGame.
            if (building.buildingType != AttackTargetType.Main)
            {
                destroyedBuildingsCount++;
            }

            // Losing the main building notifies listeners and then ends the battle as a victory.
            if(building.BuildingVO.Type == BuildingType.MainBuilding)
            {
                isMBDestroyed = true;
                if (OnMainDestroyed != null)
                {
                    OnMainDestroyed();
                }
                EndGame(true);
            }
        }

        private void OnShowFloatingText(Transform targetTransform, string value, Color32 color, Vector3 size)
        {
            FloatingText floatingText = FloatingTextPool.Spawn();
            // The target's position goes to screen space through the battle camera and is raised 2
            // screen units. UICamera then maps it back into the canvas's world space.
            Vector3 pos = cameraController.Camera.WorldToScreenPoint(targetTransform.position) + Vector3.up * 2;

            pos = UICamera.ScreenToWorldPoint(pos);

            floatingText.Init(pos, ScreenSpaceCanvas, value, color, size);

        }

        /// <summary>
        /// After the delay, takes a pooled destroyed-state object and places it at the building's
        /// position under the building's grandparent transform.
        /// </summary>
        IEnumerator SwitchBuilding(BuildingAI building, float delayTime)
        {
            if (delayTime > 0)
                yield return new WaitForSeconds(delayTime);

            GameObject destroyedBuilding = globalResourcesManager.GetPooledGameObjectByResourceId(
                building.BuildingVO.BuildingTemplate.DestroyedPrefabAssetId,
                container);

            TextureUpdater textureUpdater = destroyedBuilding.GetComponent<TextureUpdater>();
            if (textureUpdater != null)
            {
                int environment = battleModel.BattleMode == BattleMode.Operation ? 4 : (int)BattleType;
                textureUpdater.Set(environment);
            }

            destroyedBuilding.transform.SetParent(building.gameObject.transform.parent.parent, false);
            destroyedBuilding.transform.position = building.gameObject.transform.position;
        }

        /// <summary>
        /// Passed to minionsController.Init as the death handler. It unhooks itself, drops the
        /// minion from the defensive list and returns its object to the pool.
        /// </summary>
        private void RemoveDeadDefensiveMinion(object sender, EventArgs e)
        {
            var defensiveComponent = (Zendenor.IDefensiveComponent)sender;
            var minionAI = defensiveComponent.gameObject.GetComponent<MinionAI>();

            defensiveComponent.OnDestroyed -= RemoveDeadDefensiveMinion;

            minionsController.DefensiveMinions.Remove(minionAI);

            globalResourcesManager.DespawnResource(defensiveComponent.gameObject, minionAI.MinionVO.PrefabAssetId);
        }

        /// <summary>
        /// Records a tombstone with the hero's id, position and level id, then removes the hero
        /// from the controller. When no heroes remain, the battle ends as a defeat. The handler
        /// unhooks itself last.
        /// </summary>
        private void RemoveDeadUnit(object source, EventArgs e)
        {
            var defensiveComponent = (source as Zendenor.IDefensiveComponent);
            if (defensiveComponent == null)
            {
                Debug.LogWarning("Invalid source");
                return;
            }

            var unitAI = defensiveComponent.gameObject.GetComponent<UnitAI>();
            unitAI.tag = "Untagged";

            TombstoneVO tombstoneVO = new TombstoneVO(
                unitAI.HeroVO.Id, 
                unitAI.transform.position.x , 
                unitAI.transform.position.y, 
                unitAI.transform.position.z, 
                unitAI.HeroVO.Levels[unitAI.Level].Id);

            tombstones.Add(tombstoneVO);

            // A true result from the controller marks the end reason as Death. EndGame does not
            // overwrite it on a defeat.
            if(heroesController.RemoveDeadUnit(unitAI))
            {
                endGameType = EndGameType.Death;
            }

            if(heroesController.Units.Count <= 0)
            {
                EndGame(false);
            }

            // During FTUE, the last surviving hero's defensive component has MinimumAmount set to
            // 1.
            if(playerModel.UserStatus == UserStatus.InFTUE && heroesController.Units.Count == 1)
            {
                Zendenor.IDefensiveComponent heroDefensiveComponent = heroesController.Units[0].GetCachedItemComponent<Zendenor.IDefensiveComponent>();
                heroDefensiveComponent.MinimumAmount = 1;
            }

            defensiveComponent.OnDestroyed -= RemoveDeadUnit;
        }

        /// <summary>
        /// During FTUE, the timer stays frozen while the tutorial hides it, and it never times out
        /// the battle. Example: a Duration of 120 with 30 seconds elapsed gives 90. After 130
        /// seconds the clamp gives 0, which ends the game with TimeOut.
        /// </summary>
        private void UpdateEndGameTimer()
        {
            if (playerModel.UserStatus == UserStatus.InFTUE && tutorialManager.ShowBattleTime == false)
            {
                return;
            }

            TimerCurrentGame = Mathf.Clamp(BattleVO.Duration - (Time.realtimeSinceStartup - battleStartTime), 0, BattleVO.Duration);

            if (playerModel.UserStatus == UserStatus.InFTUE)
            {
                return;
            }

            if (TimerCurrentGame <= 0)
            {
                endGameType = EndGameType.TimeOut;
                EndGame(false);
            }
        }

        private void UpdateScoutTimer()
        {
            // PlayIntro clears isUpdateScootNeeded, so once this reaches zero it triggers the
            // intro only once.
            timerScoutMode -= Time.deltaTime;
            if (timerScoutMode <= 0)
            {
                PlayIntro();
            }
        }

        /// <summary>
        /// Toggles autoplay and notifies listeners in both directions.
        /// </summary>
        public void UseAutoPlay()
        {            
            if (AutoPlayActivated) {
                DesactivateAutoPlay();
            }
            else {
                ActivateAutoPlay();
            }
            
            if (OnAutoPlayUpdated != null) {
                OnAutoPlayUpdated();
            }
        }

        private void ActivateAutoPlay()
        {
            AutoPlayActivated = true;
        }

        private void DesactivateAutoPlay()
        {
            AutoPlayActivated = false;
        }

        public bool GetAutoPlayState()
        {
            return AutoPlayActivated;
        }

        /// <summary>
        /// Waits a frame, then builds a test battle from the player's own map and league duration
        /// and fires findBattleSignal directly instead of asking the server.
        /// </summary>
        private IEnumerator DelayedFindBattleSignal()
        {
            yield return null;

            LeagueVO leagueVO = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);

            List<MothershipStructureTemplateVO> structures = mothershipModel.GetStructures();

            int offensiveMinionLevel = -1;
            foreach (MothershipStructureTemplateVO voMothership in structures)
            {
                if (voMothership.PerkType == PerkType.UpgradeTroops)
                {
                    // Uses the first structure with the UpgradeTroops perk and reads the first
                    // perk value at that structure's current level.
                    offensiveMinionLevel = voMothership.Levels[mothershipModel.Get(voMothership.Id).Level].PerkValues[0];
                    break;
                }
            }

            if (offensiveMinionLevel == -1)
            {
                Debug.LogError("Player doesn't owns offensive minions or minions' level is too low");
                // Without such a structure, it logs an error and falls back to minion level 1.
                offensiveMinionLevel = 1;
            }

            findBattleSignal.Fire(new BattleVO(playerModel.UserName.Value, mapModel.UserMap, int.MaxValue, 0, 0, 0, playerModel.EnvironmentId,
                gameDataModel.GameConfigs.TestMinionId, offensiveMinionLevel, new ResourcesVO(),
                -1, leagueVO.BattleDuration, -1, -1, -1, -1, null, 0, 0, 10f));
        }

        /// <summary>
        /// Raises the result one frame after EndGame so listeners react outside the end-game call.
        /// </summary>
        IEnumerator DelayedEndBattleSignal(BattleResultVO vo)
        {
            yield return null;
            
            endBattleResultReceivedSignal.Fire(vo);
        }

        /// <summary>
        /// UpdateEndGameTimer recomputes the remaining time from Duration every frame, so the added
        /// seconds take effect at once; a negative value shortens the battle.
        /// </summary>
        void UpdateTimer(Ref<int> timeToAdd)
        {
            BattleVO.Duration += timeToAdd.Value;
        }

        /// <summary>
        /// Sets invincibility on every map building that has a defensive component; buildings
        /// without one are skipped.
        /// </summary>
        void OnUpdateBuildingInvincibilitySignal(Ref<bool> doInvincibility)
        {
            foreach(BuildingAI building in Buildings)
            {
                Zendenor.IDefensiveComponent defensiveComponent = building.GetComponent<Zendenor.IDefensiveComponent>();
                if (defensiveComponent != null)
                {
                    defensiveComponent.Invincibility = doInvincibility;
                }
            }
        }
    }
}
