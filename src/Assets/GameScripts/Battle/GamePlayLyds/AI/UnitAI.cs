/*
 * Configures a hero unit's gameplay components from a HeroVO and a level, then sets up its state
 * machine. InitComponents first resets any previous setup, then reads that level's stats. It
 * creates or reuses the defensive, offensive, detector, detectable and movement components, then
 * adds stones, effects, the active skill, the passive skill and the FSM, in that order. Reset
 * removes the skill event subscriptions and resets every item component, so the same object can be
 * initialised again with another hero. The class also implements IAISharedInformations, exposing
 * its effect anchors and the projectile instancier's stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class UnitAI : BriroTiaAI, IAISharedInformations
    {
        /// <summary>
        /// Anchors wired in the inspector; effectAnchor and skillEffectAnchor can also be replaced
        /// through the interface properties.
        /// </summary>
        public Transform healthBarAnchor;
        public Transform onAttackedEffectAnchor;
        public Transform onTargetedAnchor;
        public Transform onDestroyedEffectAnchor;
        public Transform skillEffectAnchor;
        public Transform effectAnchor;

        [Inject]
        private GlobalResourcesManager resourcesManager;
        [Inject]
        private ProjectileInstancier projectileInstancier;
        [Inject]
        private VisualEffectManager visualEffectManager;
        [Inject]
        private DiContainer container;

        /// <summary>
        /// Null means the unit is not initialised; Reset checks it as its guard and clears it at
        /// the end.
        /// </summary>
        public HeroVO HeroVO { get; private set; }
        public int Level { get; private set; }
        public bool IsSelected { get; set; }
        public bool IsDefensive { get; private set; }
        public Sprite SpellIcon { get; private set; }

        /// <summary>
        /// These getters read HeroVO, so they throw NullReferenceException before InitComponents
        /// has run or after Reset.
        /// </summary>
        public int IconId { get { return HeroVO.IconId; } }
        public int IconDeadId { get { return HeroVO.IconDeadId; } }
        public int OnAttackEffectId { get { return HeroVO.OnAttackEffectId; } }
        /// <summary>
        /// OnSkillEffect and SkillEffectAnchor return the same transform.
        /// </summary>
        public Transform OnSkillEffect { get { return skillEffectAnchor; } }
        public Transform EffectAnchor { get => effectAnchor; set => effectAnchor = value; }
        public Transform SkillEffectAnchor { get => skillEffectAnchor; set => skillEffectAnchor = value; }

        /// <summary>
        /// The stone arguments are optional; stones are added only when a list is passed, and all
        /// of them use the same stonesLevel.
        /// </summary>
        public void InitComponents(HeroVO heroVO, int level, bool isDefensive = false, IList<StoneVO> stoneList = null, int stonesLevel = -1)
        {
            // This check runs before Reset, so a null hero leaves the previous configuration
            // untouched.
            if (heroVO == null)
            {
                throw new Exception("Unable to init the AI. The HeroVO is null.");
            }
            // Reset runs while HeroVO still holds the previous hero, because Reset returns early
            // on null; the new HeroVO is assigned only afterwards.
            Reset();
            HeroVO = heroVO;
            Level = level;
            IsDefensive = isDefensive;
            // The level is used directly as an index into Levels, so it must be a valid index
            // there.
            HeroLevelVO stats = heroVO.Levels[level];

            IDefensiveComponent defensiveComponent = GetOrCreateComponent<IDefensiveComponent, DefensiveComponent>();
            // Health spans 0 to the level's Health value and starts full.
            defensiveComponent.MinimumAmount = 0f;
            defensiveComponent.MaximumAmount = stats.Health;
            defensiveComponent.Amount = stats.Health;
            // Tags are cleared before adding, so reinitialising with another hero does not pile up
            // the previous hero's tags.
            defensiveComponent.TagList.Clear();
            defensiveComponent.TagList.AddTagByNames(heroVO.DetectableTags);

            IOffensiveComponent offensiveComponent = GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>();
            offensiveComponent.Auto = true;
            // The same clear-then-add rule applies here. The target filter uses DetectionTags,
            // while the unit's own tags use DetectableTags.
            offensiveComponent.TagFilter.Clear();
            offensiveComponent.TagFilter.AddFilterByNames(heroVO.DetectionTags);
            offensiveComponent.Rate = stats.AttackRate;
            offensiveComponent.Delay = stats.AttackDelay;
            // Attack damage is stored negated at index 0, so an AttackValue of 50 becomes -50.
            offensiveComponent.SetAmount(0, -stats.AttackValue);
            offensiveComponent.NumberOfProjectilesByEmission = stats.NumberOfProjectilesByEmission;
            // A projectile needs both a Projectile record and a PrefabAssetId other than -1.
            // Otherwise an AOE hero takes the emitter branch, and a hero matching neither gets no
            // projectile or AOE setup.
            if (heroVO.Projectile != null && heroVO.Projectile.PrefabAssetId != -1)
            {
                offensiveComponent.ProjectilePrefab = resourcesManager.GetResourceById<GameObject>(heroVO.Projectile.PrefabAssetId);
                offensiveComponent.ProjectilesCount = -1;
                // The anchor is assigned only when one is set, so a null effectAnchor leaves the
                // component's current anchor as it was.
                if (effectAnchor != null)
                {
                    offensiveComponent.ProjectileAnchor = effectAnchor;
                }
                // The instancier receives this level's projectile stats and this unit as its
                // second argument.
                projectileInstancier.Init(new ProjectileStatsVO(heroVO.Projectile, heroVO.AttackType, stats.AttackRate, stats.AttackDelay, stats.AttackValue,
                    stats.ProjectileSpeed, stats.AOERange, stats.AOEMultiplier, stats.NumberOfProjectilesByEmission), this);
                // Original is the same prefab the offensive component was just given.
                projectileInstancier.Original = offensiveComponent.ProjectilePrefab;
                offensiveComponent.Instancier = projectileInstancier;
            }
            else if (heroVO.AttackType == AttackType.AOE)
            {
                // Without a projectile, AOE damage comes from an emitter using detection range 0,
                // which is the attack range set below.
                offensiveComponent.AOE = true;
                offensiveComponent.AOEMultiplier = stats.AOEMultiplier;
                IAOEEmitterComponent aoeEmitterComponent = GetOrCreateComponent<IAOEEmitterComponent, BriroTiaAOEEmitter>();
                aoeEmitterComponent.DetectorRangeId = 0;
                offensiveComponent.AOEEmitter = aoeEmitterComponent;
            }

            IDetectorComponent detectorComponent = GetOrCreateComponent<IDetectorComponent, BriroTiaDetectionComponent>();
            // Range 0 always takes the first two entries of AttackRange, so AttackRange needs at
            // least two. Range 1 is set from DetectionRange only when it has more than one entry;
            // for example, a single-entry DetectionRange is ignored.
            detectorComponent.SetDetectionRange(0, new DetectionRange(stats.AttackRange[0], stats.AttackRange[1]));
            if (stats.DetectionRange.Count > 1)
            {
                detectorComponent.SetDetectionRange(1, new DetectionRange(stats.DetectionRange[0], stats.DetectionRange[1]));
            }
            detectorComponent.TagFilter.Clear();
            detectorComponent.TagFilter.AddFilterByNames(heroVO.DetectionTags);

            IDetectableComponent detectableComponent = GetOrCreateComponent<IDetectableComponent, SphereDetectableComponent>();
            detectableComponent.IsActive = true;
            detectableComponent.TagList.Clear();
            detectableComponent.TagList.AddTagByNames(heroVO.DetectableTags);

            GetOrCreateComponent<IMovementComponent, UnityNavmeshAgentMovementComponent>().Speed = stats.Speed;

            // Stones are applied after the base components and before effects and skills.
            if (stoneList != null)
            {
                foreach (StoneVO stone in stoneList)
                {
                    AddStone(stone, stonesLevel);
                }
            }

            InitEffects();
            InitSkill(stats.SkillLevel);
            InitPassiveSkill();
            InitAI();
        }

        private void InitEffects()
        {
            // Effects are optional; a unit with no EffectComponent skips all effect setup,
            // including the damage-received and skill-applied hooks below.
            EffectComponent effectComponent = GetComponent<EffectComponent>();
            if (effectComponent == null)
            {
                return;
            }
            // An id of -1 skips that effect; otherwise one pooled instance is prepared before the
            // effect is registered.
            if (HeroVO.OnAttackEffectId != -1)
            {
                visualEffectManager.InstantiatePool(HeroVO.OnAttackEffectId, 1);
                // Among the hero effects, only the attack effect plays at start, and only the
                // spawn effect does not inherit rotation.
                effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttack, HeroVO.OnAttackEffectId, playAtStart: true, effectAnchor, inheritRotation: true);
            }
            if (HeroVO.OnDestroyedEffectId != -1)
            {
                visualEffectManager.InstantiatePool(HeroVO.OnDestroyedEffectId, 1);
                effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDestruction, HeroVO.OnDestroyedEffectId, playAtStart: false, onDestroyedEffectAnchor, inheritRotation: true);
            }
            if (HeroVO.OnSpawnEffectId != -1)
            {
                visualEffectManager.InstantiatePool(HeroVO.OnSpawnEffectId, 1);
                effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSpawn, HeroVO.OnSpawnEffectId, playAtStart: false, skillEffectAnchor, false);
            }
            // Init runs after the hero-specific effects and before the two effects at index 0,
            // which every unit with this component receives.
            effectComponent.Init(onTargetedAnchor);
            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDamageToReceive, effectIndex: 0, playAtStart: true, onAttackedEffectAnchor, true);
            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, effectIndex: 0, playAtStart: true, skillEffectAnchor, true);
        }

        private void InitSkill(int skillLevel)
        {
            // The trigger component is created even for heroes without a skill, so after a first
            // init Reset always finds it.
            HeroSkillTriggerComponent skillComponent = GetOrCreateComponent<HeroSkillTriggerComponent, HeroSkillTriggerComponent>();
            if (HeroVO.skillVO == null)
            {
                return;
            }
            // skillLevel indexes the skill's Levels directly and must be in range.
            SkillLevelVO skillLevelVO = HeroVO.skillVO.Levels[skillLevel];
            // Built through the DI container so the instancier gets its injected dependencies; a
            // new one is created on every init.
            SkillInstancier skillInstancier = container.Instantiate<SkillInstancier>(new object[0]);
            skillInstancier.Init(HeroVO.skillVO, skillLevel, gameObject);
            skillComponent.Instancier = skillInstancier;
            skillComponent.SkillPrefab = resourcesManager.GetResourceById<GameObject>(HeroVO.skillVO.PrefabAssetId);
            skillComponent.Cooldown = skillLevelVO.SkillCooldown;
            skillComponent.Duration = skillLevelVO.SkillDuration;
            // Reset removes these subscriptions. Without that, reinitialising would attach the
            // handlers a second time and each skill would activate twice.
            skillComponent.OnSkillActivated += SkillComponent_OnSkillActivated;
            skillComponent.OnSkillDeactivated += SkillComponent_OnSkillDeactivated;
            SpellIcon = resourcesManager.GetResourceById<Sprite>(HeroVO.skillVO.IconId);
            // One instance is pooled for the main skill effect and one for each additional effect
            // id.
            visualEffectManager.InstantiatePool(HeroVO.skillVO.OnSkillEffectId, 1);
            foreach (int effectId in HeroVO.skillVO.OnAdditionalSkillEffectId)
            {
                visualEffectManager.InstantiatePool(effectId, 1);
            }
        }

        /// <summary>
        /// The event args must be a SkillEventArgs, and the activated skill object must carry an
        /// IAISkillComponent.
        /// </summary>
        private void SkillComponent_OnSkillActivated(object sender, EventArgs e)
        {
            (e as SkillEventArgs).skillActivated.GetComponent<IAISkillComponent>().ActivateSkill();
        }

        /// <summary>
        /// Mirrors activation by calling DesactivateSkill on the same component.
        /// </summary>
        private void SkillComponent_OnSkillDeactivated(object sender, EventArgs e)
        {
            (e as SkillEventArgs).skillActivated.GetComponent<IAISkillComponent>().DesactivateSkill();
        }

        private void InitPassiveSkill()
        {
            PassiveSkillsVO passiveSkillVO = HeroVO.passiveSkillVO;
            // Skipped when the hero has no passive skill or its prefab id is -1.
            if (passiveSkillVO == null || passiveSkillVO.PrefabAssetId == -1)
            {
                return;
            }
            // Instantiated through the container so its components get injected, then parented to
            // this unit at its local origin.
            GameObject passiveSkillObject = container.InstantiatePrefab(resourcesManager.GetResourceById<GameObject>(passiveSkillVO.PrefabAssetId));
            passiveSkillObject.transform.SetParent(transform);
            passiveSkillObject.transform.localPosition = Vector3.zero;
            IPassiveSkill passiveSkill = passiveSkillObject.GetComponent<IPassiveSkill>();
            // Without an IPassiveSkill on the prefab, the object stays attached, but its effects
            // are not pooled and it is never initialised.
            if (passiveSkill != null)
            {
                visualEffectManager.InstantiatePool(passiveSkillVO.OnPassiveSkillEffectId, 1);
                foreach (int effectId in passiveSkillVO.OnPassiveSkillAdditionalEffectId)
                {
                    visualEffectManager.InstantiatePool(effectId, 1);
                }
                // Uses the unit's Level, unlike the active skill, which uses the level stats'
                // SkillLevel.
                passiveSkill.Init(passiveSkillVO, Level);
            }
        }

        /// <summary>
        /// Returns the stats held by the injected projectile instancier, which InitComponents feeds
        /// only for heroes with a projectile prefab.
        /// </summary>
        public ProjectileStatsVO GetProjectileStatsVO()
        {
            return projectileInstancier.ProjectileStatsVO;
        }

        public override void InitAI()
        {
            // Ensures the FSMMonoController exists before the default state machine is loaded.
            GetOrCreateComponent<FSMMonoController, FSMMonoController>();
            LoadDefaultFSMIfEmpty();
        }

        /// <summary>
        /// Must follow InitAI, which creates the FSMMonoController looked up here.
        /// </summary>
        public override void StartAI()
        {
            GetComponent<FSMMonoController>().ResetFSM();
        }

        public override void Reset()
        {
            // Does nothing on a unit that is not initialised, which keeps the first call from
            // InitComponents harmless.
            if (HeroVO == null)
            {
                return;
            }
            // Unsubscribes the handlers InitSkill added, so the next init can subscribe again
            // without duplicates.
            HeroSkillTriggerComponent skillComponent = GetComponent<HeroSkillTriggerComponent>();
            if (skillComponent != null)
            {
                skillComponent.OnSkillActivated -= SkillComponent_OnSkillActivated;
                skillComponent.OnSkillDeactivated -= SkillComponent_OnSkillDeactivated;
            }
            // Every item component on the object is reset, not only the ones configured by
            // InitComponents.
            foreach (IItemComponent itemComponent in GetComponents<IItemComponent>())
            {
                itemComponent.Reset();
            }
            SetCurrentTarget(null);
            IsSelected = false;
            // Clearing HeroVO marks the unit as not initialised, so a second Reset returns
            // immediately.
            HeroVO = null;
        }
    }
}
