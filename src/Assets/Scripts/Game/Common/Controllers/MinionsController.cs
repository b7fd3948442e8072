/*
 * Runs the minions of one battle: two live lists, offensive and defensive, that are spawned in
 * timed waves and kept in step with health bars, pools and death handlers. Init reads the battle
 * data and mothership gate perks to pick each side's minion id and level, then preloads pools,
 * sounds and effects. OnMapCreated must run before any wave, because waves read the map, the spawn
 * points, the objective and the main building it stores. After SetSpawnWaveReady, each
 * UpdateMinionWave call advances both wave timers. Defensive waves go out through
 * spawnDefensiveUnitSignal, which Init routes back into SpawnDefensiveMinion.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia {

    /// <summary>
    /// Not a MonoBehaviour, so the owner must call Init, OnMapCreated, UpdateMinionWave and
    /// OnDestroy itself.
    /// </summary>
    public class MinionsController {

        #region ZenjectInjection
        [Inject] private GameDataModel gameDataModel;
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private MothershipModel mothershipModel;
        [Inject] private DiContainer container;
        [Inject] private AudioManager audioManager;
        [Inject] private HeroHealthBar.Pool heroHealthBarPool;
        [Inject] private BuildingHealthBar.Pool buildingHealthBarPool;
        [Inject] private MapSignal.SpawnOffensiveUnitSignal spawnOffensiveUnitSignal;
        [Inject] private MapSignal.SpawnDefensiveUnitSignal spawnDefensiveUnitSignal;
        [Inject] private BattleSignal.SpawnCharmedEnemy spawnCharmedEnemy;
        [Inject] private BattleSignal.HeroSwitchedSignal heroSwitchedSignal;
        [Inject] private BattleSignal.UpdateDefensiveMinionInvincibilitySignal updateDefensiveMinionInvincibilitySignal;
        [Inject] private BattleSignal.UpdateOffensiveMinionInvincibilitySignal updateOffensiveMinionInvincibilitySignal;
        [Inject] private HeroesController heroesController;
        [Inject] private VisualEffectManager visualEffectManager;
        #endregion


        #region events
           public event EventHandler OnOffensiveUnitSpawned;
           public event EventHandler OnDefensiveUnitSpawned;
        #endregion

        /// <summary>
        /// Health bar sizes applied to each bar's sizeDelta: the ally size goes to wave-spawned
        /// offensive minions, the enemies size to defensive minions and to minions added through
        /// spawnOffensiveUnitSignal.
        /// </summary>
        private Vector2 allyTroopsHealthBarSize;
        private Vector2 enemiesTroopsHealthBarSize;
        /// <summary>
        /// Live minion lists. Offensive entries are removed in RemoveDeadOffensiveMinion, while
        /// defensive minions get the handler passed into Init, so this class never removes from
        /// defensiveMinions itself.
        /// </summary>
        private List<MinionAI> defensiveMinions;
        private List<MinionAI> offensiveMinions;

        /// <summary>
        /// Seconds elapsed since each side's last wave. SetSpawnWaveReady sets them to the full
        /// interval so that the first UpdateMinionWave spawns at once.
        /// </summary>
        private float timeSinceLastOffensiveWaveSpawn;
        private float timeSinceLastDefensiveWaveSpawn;

        private IMovementComponent currentDroneMovement;
        private MapBehaviour currentMap;
        private Vector3 offensiveSpawnPoint;
        private Vector3 defensiveSpawnPoint;
        /// <summary>
        /// Objective given to every offensive minion in SpawnOffensiveWave. It is set in
        /// OnMapCreated.
        /// </summary>
        private RagnaDefensiveComponent minionsMainTarget;

        private Transform screenSpaceCanvas;
        /// <summary>
        /// Death handler from the caller. It is attached to defensive minions and to minions that
        /// arrive through spawnOffensiveUnitSignal.
        /// </summary>
        private EventHandler onRemoveDeadDefensiveMinion;
        /// <summary>
        /// These stay -1 until Init. If no gate structure carries the UpgradeTroops perk,
        /// offensiveMinionId keeps -1 and that value is what gets looked up.
        /// </summary>
        private int offensiveMinionId = -1;
        private int offensiveMinionLevel = -1;
        private int defensiveMinionId = -1;
        private int defensiveMinionLevel = -1;


        /// <summary>
        /// Gates UpdateMinionWave. It only turns true, on the first SetSpawnWaveReady call.
        /// </summary>
        private bool isSpawnWaveReady = false;

        private BattleVO battleVO;

        /// <summary>
        /// Read on every defensive wave to decide whether the spawned minions are charmed.
        /// </summary>
        private IDetectableComponent mainBuildingDetectableComponent;

        public List<MinionAI> DefensiveMinions {
            get { return defensiveMinions; }
        }

        public List<MinionAI> OffensiveMinions {
            get { return offensiveMinions; }
        }

        /// <summary>
        /// One counter shared by both name prefixes, so OffensiveMinion_N and DefensiveMinion_N
        /// numbers never repeat within a battle. Init resets it.
        /// </summary>
        private int minionNameCounter = 0;
        /// <summary>
        /// Pool sizes computed in Init, clamped to the range 0 to 20.
        /// </summary>
        private int offensiveMinionToPreload;
        private int defensiveMinionToPreload;

        public int OffensiveMinionToPreload {
            get {
                return offensiveMinionToPreload;
            }
        }

        public int DefensiveMinionToPreload {
            get {
                return defensiveMinionToPreload;
            }
        }

        /// <summary>
        /// Zenject calls this when it injects the fields, which is before Init. The invincibility
        /// handlers therefore work even if Init never runs. OnDestroy removes them.
        /// </summary>
        [Inject]
        void InitByInject() {

            updateDefensiveMinionInvincibilitySignal += UpdateDefensiveMinionInvincibility;
            updateOffensiveMinionInvincibilitySignal += UpdateOffensiveMinionInvincibility;
        }

        /// <summary>
        /// Stores the battle settings and subscribes to the spawn and hero-switch signals. It then
        /// resolves the offensive minion from the gate perk and preloads pools, sounds, effects and
        /// health bars for both sides. Calling it twice would subscribe the signals twice.
        /// </summary>
        public void Init(Transform screenSpaceCanvasParam, EventHandler removeDeadDefensiveMinionHandler, Vector2 allyTroopsHealthBarSizeParam, Vector2 enemiesTroopsHealthBarSizeParam, BattleVO battleVO) {

            defensiveMinionId = battleVO.DefensiveMinionsId;
            defensiveMinionLevel = battleVO.DefensiveMinionsLevel;
            this.battleVO = battleVO;

            screenSpaceCanvas = screenSpaceCanvasParam;

            onRemoveDeadDefensiveMinion = removeDeadDefensiveMinionHandler;

            allyTroopsHealthBarSize = allyTroopsHealthBarSizeParam;
            enemiesTroopsHealthBarSize = enemiesTroopsHealthBarSizeParam;

            defensiveMinions = new List<MinionAI>();
            offensiveMinions = new List<MinionAI>();

            spawnDefensiveUnitSignal += SpawnDefensiveMinion;
            spawnOffensiveUnitSignal += AddOffensiveMinionBattleMediatorPart;
            heroSwitchedSignal += OnHeroSwitched;

            minionNameCounter = 0;

            // The first structure whose perk is UpgradeTroops sets the offensive minion id from
            // its PerkValue. The level comes from PerkValues[0] of the gate's current level entry,
            // or 1 if that level has no entry. The break keeps the first match.
            List<MothershipStructureTemplateVO> gateTemplateVos = mothershipModel.GetStructures();

		//		loading gate upgrades
            foreach (MothershipStructureTemplateVO possibleGateTemplate in gateTemplateVos) {
                if (possibleGateTemplate.PerkType == PerkType.UpgradeTroops) {
                    offensiveMinionId = possibleGateTemplate.PerkValue;

                    MothershipStructureLevelVO gateLevelVO = mothershipModel.Get(possibleGateTemplate.Id);

                    int gateLevel = gateLevelVO.Level;

                    MothershipStructureVO levelValues = null;
                    if (possibleGateTemplate.Levels.TryGetValue(gateLevel, out levelValues)) {

                        offensiveMinionLevel = levelValues.PerkValues[0];

                    }
                    else {
                        offensiveMinionLevel = 1;
                    }
                    break;
                }
            }

            //preload
            MinionVO offensiveMinionVo = gameDataModel.MinionModel.Get(offensiveMinionId);
            // This estimates the number of waves as half of the duration divided by the interval,
            // rounded up. For example, a duration of 300 with 30 between waves gives 300 / 30 / 2
            // = 5.
            int nbOffensiveWave = Mathf.CeilToInt(battleVO.Duration / gameDataModel.GameConfigs.TimeBetweenOffensiveMinionWaves / 2f);
            Debug.Log("Max offensive minion wave = " + nbOffensiveWave);
            int numberPreload = gameDataModel.GameConfigs.OffensiveMinionsPerWave;
            // With 4 minions per wave and 5 waves the pool is 20. With 6 per wave and 5 waves it
            // would be 30, which is clamped to 20.
            offensiveMinionToPreload = Mathf.Clamp(numberPreload * nbOffensiveWave, 0, 20);
            globalResourcesManager.PreloadPoolByResourceId(offensiveMinionVo.PrefabAssetId, offensiveMinionToPreload, container);
            // The projectile pool is sized like the minion pool, so it assumes one live projectile
            // per minion.
            if (offensiveMinionVo.Projectile != null) { globalResourcesManager.PreloadPoolByResourceId(offensiveMinionVo.Projectile.PrefabAssetId, offensiveMinionToPreload, container); }

            audioManager.LoadDynamicSoundGroup(offensiveMinionVo.AudioPrefabAssetId);

            PreloadVfx(offensiveMinionVo, offensiveMinionLevel, offensiveMinionToPreload);
            // Offensive minions take HeroHealthBar instances, so that pool grows by the offensive
            // count. Defensive minions take BuildingHealthBar below.
            heroHealthBarPool.ExpandPoolBy(offensiveMinionToPreload);

            //preload
            MinionVO defensiveMinionVo = gameDataModel.MinionModel.Get(defensiveMinionId);
            int nbDefensiveWave = Mathf.CeilToInt(battleVO.Duration / gameDataModel.GameConfigs.TimeBetweenDefensiveMinionWaves / 2f);
            Debug.Log("Max defensive minion wave = " + nbDefensiveWave);
            int numberDefensePreload = gameDataModel.GameConfigs.DefensiveMinionsPerWave;
            defensiveMinionToPreload = Mathf.Clamp(numberDefensePreload * nbDefensiveWave, 0, 20);
            globalResourcesManager.PreloadPoolByResourceId(defensiveMinionVo.PrefabAssetId, defensiveMinionToPreload, container);
            if (defensiveMinionVo.Projectile != null) { globalResourcesManager.PreloadPoolByResourceId(defensiveMinionVo.Projectile.PrefabAssetId, defensiveMinionToPreload, container); }

            audioManager.LoadDynamicSoundGroup(defensiveMinionVo.AudioPrefabAssetId);

            PreloadVfx(defensiveMinionVo, defensiveMinionLevel, defensiveMinionToPreload);
            buildingHealthBarPool.ExpandPoolBy(defensiveMinionToPreload);
        }

        /// <summary>
        /// Makes one instance of each attack, destroyed and spawn effect. For ranged minions it
        /// also makes projectile effect pools sized by NumberOfProjectilesByEmission at the given
        /// level, so minionLevel must be a valid key in Levels.
        /// </summary>
        public void PreloadVfx(MinionVO minionVO, int minionLevel, int size) {

            visualEffectManager.InstantiatePool(minionVO.OnAttackEffectId, 1);
            visualEffectManager.InstantiatePool(minionVO.OnDestroyedEffectId, 1);
            visualEffectManager.InstantiatePool(minionVO.OnSpawnEffectId, 1);

            if (minionVO.Projectile != null) {
                MinionLevelVO minionLevelVO = minionVO.Levels[minionLevel];
                visualEffectManager.InstantiatePool(minionVO.Projectile.OnAttackEffectId, minionLevelVO.NumberOfProjectilesByEmission);
                visualEffectManager.InstantiatePool(minionVO.Projectile.OnDamageEffectId, minionLevelVO.NumberOfProjectilesByEmission);
                visualEffectManager.InstantiatePool(minionVO.Projectile.TrailEffectId, minionLevelVO.NumberOfProjectilesByEmission);

            }
        }

		/// <summary>
		/// Only the first call takes effect, so later calls cannot reset a running countdown. Both
		/// timers start at their full interval, so the next UpdateMinionWave spawns both waves in
		/// the same frame.
		/// </summary>
		public void SetSpawnWaveReady(){

			if (!isSpawnWaveReady) {
                timeSinceLastOffensiveWaveSpawn = gameDataModel.GameConfigs.TimeBetweenOffensiveMinionWaves;
                timeSinceLastDefensiveWaveSpawn = gameDataModel.GameConfigs.TimeBetweenDefensiveMinionWaves;
                isSpawnWaveReady = true;
			}
		}

        /// <summary>
        /// Removes every subscription made in InitByInject and Init. The spawn and hero-switch
        /// signals are checked for handlers before removal.
        /// </summary>
        public void OnDestroy() {

            if (spawnDefensiveUnitSignal != null && spawnDefensiveUnitSignal.HasHandler) {
                spawnDefensiveUnitSignal -= SpawnDefensiveMinion;
            }

            if (spawnOffensiveUnitSignal != null && spawnOffensiveUnitSignal.HasHandler) {
                spawnOffensiveUnitSignal -= AddOffensiveMinionBattleMediatorPart;
            }

            if (heroSwitchedSignal != null && heroSwitchedSignal.HasHandler) {
                heroSwitchedSignal -= OnHeroSwitched;
            }

            updateDefensiveMinionInvincibilitySignal -= UpdateDefensiveMinionInvincibility;

            updateOffensiveMinionInvincibilitySignal -= UpdateOffensiveMinionInvincibility;
        }

        /// <summary>
        /// Must precede the first wave. SpawnOffensiveWave parents minions to currentMap and places
        /// them at the offensive point. SpawnDefensiveWave reads the tags on the main building's
        /// detectable component.
        /// </summary>
        public void OnMapCreated(MapBehaviour curreMapBehaviour, Vector3 offensiveSpawnPoint, Vector3 defensiveSpawnPoint, RagnaDefensiveComponent minionsTarget, BuildingAI mainBuilding) {

            currentMap = curreMapBehaviour;
            this.offensiveSpawnPoint = offensiveSpawnPoint;
            this.defensiveSpawnPoint = defensiveSpawnPoint;
            this.minionsMainTarget = minionsTarget;
            this.mainBuildingDetectableComponent = mainBuilding.GetComponent<IDetectableComponent>();

        }

        /// <summary>
        /// Retargets the drone movement, if one is set, to follow the newly selected hero's
        /// transform.
        /// </summary>
        public void OnHeroSwitched(UnitAI unitAI) {

            if (currentDroneMovement != null) {
                currentDroneMovement.Target = new MovementTarget(unitAI.transform);
            }
        }

        /// <summary>
        /// Spawns OffensiveMinionsPerWave pooled minions, unless the cheat flag turns offensive
        /// spawning off. Each minion is set up fully (components, death hook, position, health bar)
        /// before OnSpawn runs and before it joins offensiveMinions.
        /// </summary>
        private void SpawnOffensiveWave() {

            if (!gameDataModel.Cheat.isSpawningOffensiveNeeded) {
                return;
            }

            for (int i = 0, length = gameDataModel.GameConfigs.OffensiveMinionsPerWave; i < length; i++) {
                MinionVO minionVO = gameDataModel.MinionModel.Get(offensiveMinionId);
                MinionAI minionAI = globalResourcesManager.GetPooledGameObjectByResourceId(minionVO.PrefabAssetId, container).GetComponent<MinionAI>();
                minionAI.name = string.Format("OffensiveMinion_{0}", minionNameCounter++);
                AnimationHeroShaders animationHeroShader = minionAI.GetComponent<AnimationHeroShaders>();
                animationHeroShader.SetDisintegration(1f);
                // Passes false and the offensive stone level, where defensive spawns pass true and
                // DefensiveMinionStoneId.
                minionAI.InitComponents(minionVO, offensiveMinionLevel, false, null, battleVO.OffensiveStoneLevel);
                // RemoveDeadOffensiveMinion unsubscribes itself, so a pooled instance that is
                // reused does not collect duplicate handlers.
                minionAI.GetComponent<IDefensiveComponent>().OnDestroyed += RemoveDeadOffensiveMinion;
                minionAI.transform.parent = currentMap.transform;

                Vector3 spawnPosition = offensiveSpawnPoint;
                minionAI.transform.position = spawnPosition;

                // Setting transform.position alone does not relocate a NavMeshAgent, so the agent
                // is warped to the spawn point as well.
                UnityNavmeshAgentMovementComponent navmeshMovement = minionAI.GetComponent<UnityNavmeshAgentMovementComponent>();
                if (navmeshMovement != null) {
                    navmeshMovement.Warp(spawnPosition);
                }

                HeroHealthBar healthBar = heroHealthBarPool.Spawn();
                healthBar.transform.SetParent(screenSpaceCanvas, false);
                healthBar.Init(minionAI, minionAI.healthBarAnchor);
                healthBar.rectTransform.sizeDelta = allyTroopsHealthBarSize;
                minionAI.HealthBar = healthBar.gameObject;

                if (gameDataModel.Cheat.isOffensiveUnitInvincible) {
                    minionAI.GetComponent<IDefensiveComponent>().Invincibility = true;
                }

                if (minionAI.OnSpawn != null) {
                    minionAI.OnSpawn();
                }

                offensiveMinions.Add(minionAI);

                if (OnOffensiveUnitSpawned != null) {
                    OnOffensiveUnitSpawned(minionAI, null);
                }

                EffectComponent effectComponent = minionAI.GetComponent<EffectComponent>();
                if (effectComponent != null) {
                    effectComponent.PlayEffect(VisualEffectActions.OnSpawn);
                }
                // Assigned last, after OnSpawn and the spawned event.
                minionAI.ObjectiveTarget = minionsMainTarget;
            }
        }

        /// <summary>
        /// Handler for spawnDefensiveUnitSignal, fed by SpawnDefensiveWave and by any other sender
        /// of that signal. The Ref arguments are used directly as int, Vector3 and bool. Nothing
        /// happens if the cheat flag disables defensive spawning or if the pooled prefab has no
        /// MinionAI.
        /// </summary>
        private void SpawnDefensiveMinion(Ref<int> minionId, Ref<int> minionLevelId, Ref<Vector3> positionToSpawn, Ref<bool> isCharmed) {

            if (!gameDataModel.Cheat.isSpawningDefensiveNeeded) {
                return;
            }

            MinionVO minionVO = gameDataModel.MinionModel.Get(minionId);
            GameObject prefabGameObject = globalResourcesManager.GetPooledGameObjectByResourceId(minionVO.PrefabAssetId, container);
            MinionAI minionAI = prefabGameObject.GetComponent<MinionAI>();

            if (minionAI != null) {

                // The object stays inactive while its components, transform and health bar are set
                // up, then is activated before the charm and OnSpawn steps.
                minionAI.gameObject.SetActive(false);

                minionAI.name = string.Format("DefensiveMinion_{0}", minionNameCounter++);

                AnimationHeroShaders animationHeroShader = minionAI.GetComponent<AnimationHeroShaders>();
                animationHeroShader.SetDisintegration(1f);

                minionAI.InitComponents(minionVO, minionLevelId, true, null, battleVO.DefensiveMinionStoneId);

                minionAI.transform.parent = currentMap.transform;
                minionAI.transform.position = positionToSpawn;
                // Rotates every defensive minion 180 degrees around the Y axis.
                minionAI.transform.localEulerAngles =new Vector3( 0f,180f,0);
                minionAI.GetComponent<IDefensiveComponent>().OnDestroyed += onRemoveDeadDefensiveMinion;

                BuildingHealthBar healthBar = buildingHealthBarPool.Spawn();
                healthBar.transform.SetParent(screenSpaceCanvas, false);
                healthBar.Init(minionAI, minionAI.healthBarAnchor);
                healthBar.rectTransform.sizeDelta = enemiesTroopsHealthBarSize;
                minionAI.HealthBar = healthBar.gameObject;

                minionAI.gameObject.SetActive(true);

                // For a charmed minion, TAG0 is removed from the detector's tag filter. Its
                // detectable component is then announced on spawnCharmedEnemy so other listeners
                // can react.
                if (isCharmed) {
                    IDetectorComponent detectorComponent = minionAI.GetComponent<IDetectorComponent>();
                    if (detectorComponent != null) {
                        detectorComponent.TagFilter.RemoveFilter(InternalTag.TAG0);
                    }

                    IDetectableComponent detectableComponent = minionAI.GetComponent<IDetectableComponent>();
                    if (detectableComponent != null) {
                        spawnCharmedEnemy.Fire(detectableComponent);
                    }
                }

                if (minionAI.OnSpawn != null) {
                    minionAI.OnSpawn();
                }

                if (gameDataModel.Cheat.isDefenseUnitInvincible) {
                    minionAI.GetComponent<IDefensiveComponent>().Invincibility = true;
                }

                defensiveMinions.Add(minionAI);

                if (OnDefensiveUnitSpawned != null) {
                    OnDefensiveUnitSpawned(minionAI, null);
                }

                EffectComponent effectComponent = minionAI.GetComponent<EffectComponent>();
                if (effectComponent != null) {
                    effectComponent.PlayEffect(VisualEffectActions.OnSpawn);
                }
            }
        }

        /// <summary>
        /// Handler for spawnOffensiveUnitSignal. It takes a minion built elsewhere and attaches the
        /// battle parts: death handler, health bar, invincibility cheat, list membership and spawn
        /// effect. It then activates the minion and aims it at the selected hero's defensive
        /// component.
        /// </summary>
        private void AddOffensiveMinionBattleMediatorPart(MinionAI minionAI) {

            minionAI.GetComponent<IDefensiveComponent>().OnDestroyed += onRemoveDeadDefensiveMinion;

            HeroHealthBar healthBar = heroHealthBarPool.Spawn();
            healthBar.transform.SetParent(screenSpaceCanvas, false);
            healthBar.Init(minionAI, minionAI.healthBarAnchor);
            healthBar.rectTransform.sizeDelta = enemiesTroopsHealthBarSize;
            minionAI.HealthBar = healthBar.gameObject;

            if (minionAI.OnSpawn != null) {
                minionAI.OnSpawn();
            }

            if (gameDataModel.Cheat.isOffensiveUnitInvincible) {
                minionAI.GetComponent<IDefensiveComponent>().Invincibility = true;
            }

            // IsDefensive picks the list, but OnOffensiveUnitSpawned is raised in either case.
            if (minionAI.IsDefensive) {
                defensiveMinions.Add(minionAI);
            }
            else {
                offensiveMinions.Add(minionAI);
            }

            if (OnOffensiveUnitSpawned != null) {
                OnOffensiveUnitSpawned(minionAI, null);
            }

            EffectComponent effectComponent = minionAI.GetComponent<EffectComponent>();
            if (effectComponent != null) {
                effectComponent.PlayEffect(VisualEffectActions.OnSpawn);
            }
            minionAI.gameObject.SetActive(true);

            minionAI.ObjectiveTarget = heroesController.SelectedHero.GetComponent<IDefensiveComponent>();
        }

        /// <summary>
        /// Casts a ray from the main camera through the given world point, up to 100 units, against
        /// the ClickableObject layer. It returns the MinionAI on the hit collider or one of its
        /// parents. It returns null if nothing is hit or no MinionAI is found.
        /// </summary>
        public MinionAI FindDefensiveMinion(Vector3 positionClick) {

            Ray ray = new Ray(Camera.main.transform.position, positionClick - Camera.main.transform.position);
            // Draws the ray in the editor for 10 seconds.
            Debug.DrawRay(ray.origin, ray.direction, Color.cyan, 10f);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f, LayerMask.GetMask("ClickableObject"))) {
                return hit.collider.GetComponentInParent<MinionAI>();
            }
            return null;
        }

        /// <summary>
        /// Sender must be the IDefensiveComponent that raised OnDestroyed. Its health bar is
        /// returned to whichever pool matches its type, and the minion leaves offensiveMinions. The
        /// object goes back to the pool under the prefab id of the current offensive minion type.
        /// </summary>
        private void RemoveDeadOffensiveMinion(object sender, EventArgs e) {

            IDefensiveComponent defensive = (IDefensiveComponent)sender;
            defensive.OnDestroyed -= RemoveDeadOffensiveMinion;

            MinionAI minion = defensive.gameObject.GetComponent<MinionAI>();
            if (minion.HealthBar != null) {

                HeroHealthBar heroHealthBar = minion.HealthBar.GetComponent<HeroHealthBar>();
                if (heroHealthBar != null) {
                    heroHealthBarPool.Despawn(heroHealthBar);
                }

                BuildingHealthBar buildingHealthBar = minion.HealthBar.GetComponent<BuildingHealthBar>();
                if (buildingHealthBar != null) {
                    buildingHealthBarPool.Despawn(buildingHealthBar);
                }
            }

            offensiveMinions.Remove(minion);
            MinionVO minionSaveVO = gameDataModel.MinionModel.Get(offensiveMinionId);
            globalResourcesManager.DespawnResource(defensive.gameObject, minionSaveVO.PrefabAssetId);
        }

        /// <summary>
        /// Call once per frame. Each timer adds deltaTime and, on reaching its interval, resets to
        /// 0 and spawns. Any overshoot is dropped: with a 30 second interval and a frame landing at
        /// 30.02, the next wave comes 30 seconds after that frame.
        /// </summary>
        public void UpdateMinionWave() {
            if (isSpawnWaveReady) {
                timeSinceLastOffensiveWaveSpawn = timeSinceLastOffensiveWaveSpawn + Time.deltaTime;

                if (timeSinceLastOffensiveWaveSpawn >= gameDataModel.GameConfigs.TimeBetweenOffensiveMinionWaves) {
                    timeSinceLastOffensiveWaveSpawn = 0f;
                    SpawnOffensiveWave();
                }

                timeSinceLastDefensiveWaveSpawn = timeSinceLastDefensiveWaveSpawn + Time.deltaTime;

                if (timeSinceLastDefensiveWaveSpawn >= gameDataModel.GameConfigs.TimeBetweenDefensiveMinionWaves) {
                    timeSinceLastDefensiveWaveSpawn = 0f;
                    SpawnDefensiveWave();
                }
            }
        }

        /// <summary>
        /// Seconds left until the next offensive wave. It is 0 right after SetSpawnWaveReady and
        /// equals the full interval right after a wave spawns.
        /// </summary>
        public float GetTimeNextOffensiveWave() {
            return gameDataModel.GameConfigs.TimeBetweenOffensiveMinionWaves - timeSinceLastOffensiveWaveSpawn;
        }

        public float GetTimeNextDefensiveWave() {
            return gameDataModel.GameConfigs.TimeBetweenDefensiveMinionWaves - timeSinceLastDefensiveWaveSpawn;
        }

        /// <summary>
        /// Fires one spawn signal per minion instead of spawning directly, so SpawnDefensiveMinion
        /// and any other subscriber see each one. Minions are spread along X, 0.25 apart and
        /// centred on the spawn point.
        /// </summary>
        private void SpawnDefensiveWave() {
            for (int i = 0, length = gameDataModel.GameConfigs.DefensiveMinionsPerWave; i < length; i++) {

                // The offset is i/4 − (length−1)/8. For length 3 that gives −0.25, 0 and 0.25. For
                // length 1 it gives 0.
                Vector3 spawnPosition = defensiveSpawnPoint + new Vector3(i / 4f - (length - 1) / 8f, 0f, 0f);
                // A minion is spawned charmed when the main building currently carries TAG2.
                spawnDefensiveUnitSignal.Fire(defensiveMinionId, defensiveMinionLevel, spawnPosition, mainBuildingDetectableComponent.TagList.HasTag(InternalTag.TAG2));
            }

        }

        /// <summary>
        /// Sets every listed defensive minion's Invincibility to the signalled value. Minions
        /// without an IDefensiveComponent are skipped.
        /// </summary>
        private void UpdateDefensiveMinionInvincibility(Ref<bool> doInvincibility) {

            foreach (MinionAI defensiveMinion in DefensiveMinions) {

                IDefensiveComponent defensiveComponent = defensiveMinion.GetComponent<IDefensiveComponent>();
                if (defensiveComponent != null) {
                    defensiveComponent.Invincibility = doInvincibility;
                }
            }
        }

        /// <summary>
        /// Same as the defensive variant, applied to offensiveMinions.
        /// </summary>
        private void UpdateOffensiveMinionInvincibility(Ref<bool> doInvincibility) {
            foreach (MinionAI offensiveMinion in OffensiveMinions) {

                IDefensiveComponent defensiveComponent = offensiveMinion.GetComponent<IDefensiveComponent>();
                if (defensiveComponent != null) {
                    defensiveComponent.Invincibility = doInvincibility;
                }
            }
        }
    }
}
