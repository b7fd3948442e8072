/*
 * Base AI for battle minions: it reads one level of a MinionVO and configures the sibling
 * components on the same GameObject, and it exposes effect anchors and target data through
 * IAISharedInformations. InitComponents resets first, then applies stones, health, attack,
 * effects, detection, detectability, speed and finally the passive skill. Players in the tutorial
 * state get health and attack values from TutorialManager instead of the level data. Defensive
 * minions subscribe to the hero-switched signal so ObjectiveTarget follows the current hero, and
 * Reset removes that subscription. Because Reset runs before isDefensive is updated, it
 * unsubscribes according to the previous configuration, the same flag that added the subscription.
 */
using System;
using UnityEngine;
using Zenject;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using BattleSignal;


namespace BriroTia
{
    public class MinionAI : BriroTiaAI, IAISharedInformations
    {
        /// <summary>
        /// Transforms assigned on the prefab and used as attach points for effects and projectiles;
        /// a null effectAnchor leaves the offensive component's projectile anchor as it was.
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
        protected ProjectileInstancier ProjectileInstancier;
        [Inject]
        public HeroSwitchedSignal heroSwitchedSignal;
        [Inject]
        private VisualEffectManager visualEffectManager;
        [Inject]
        private DiContainer container;
        [Inject]
        private PlayerModel playerModel;
        [Inject]
        private TutorialManager tutorialManager;
        /// <summary>
        /// Index into MinionVO.Levels for every per-level value read during setup.
        /// </summary>
        protected int Level;
        public GameObject HealthBar { get; set; }
        protected bool isDefensive;
        

        public MinionAI() : base() { }

        /// <summary>
        /// Replaced with the switched hero's defensive component whenever a defensive minion
        /// receives the hero-switched signal.
        /// </summary>
        public IDefensiveComponent ObjectiveTarget { get; set; }

        public IItemComponent Owner { get; set; }

        public MinionVO MinionVO { get; protected set; }

        public Transform SkillEffectAnchor { get => skillEffectAnchor; set => skillEffectAnchor = value; }

        /// <summary>
        /// These getters read MinionVO directly, so calling them after Reset, when MinionVO is
        /// null, throws a NullReferenceException.
        /// </summary>
        public int OnAttackEffectId
        {
            get
            {
                return this.MinionVO.OnAttackEffectId;
            }
        }

        public int OnDestroyedEffectId
        {
            get
            {
                return this.MinionVO.OnDestroyedEffectId;
            }
        }

        public AttackTargetType AttackTargetType
        {
            get
            {
                return this.MinionVO.Priority;
            }
        }
        
        public Transform OnAttackEffectAnchor
        {
            get
            {
                return onAttackedEffectAnchor;
            }
            set
            {
                onAttackedEffectAnchor = value;
            }
        }

        public Transform EffectAnchor
        {
            get
            {
                return effectAnchor;
            }
            set
            {
                effectAnchor = value;
            }
        }

        public bool IsDefensive
        {
            get
            {
                return isDefensive;
            }
        }

        /// <summary>
        /// Steps run in a fixed order: Reset, stones, health, attack and effects, detection,
        /// detectability, speed, then the passive skill, which comes last so it starts on a fully
        /// configured minion.
        /// </summary>
        public virtual void InitComponents(MinionVO minionVO, int level, bool isDefensive = false, System.Collections.Generic.IList<StoneVO> stoneList = null, int stonesLevel = -1)
        {
            // Reset must come before isDefensive is overwritten so that it unsubscribes using the
            // flag from the previous InitComponents.
            this.Reset();
            this.isDefensive = isDefensive;

            // Level must be at least 1 here; a null VO or a level of 0 or below ends in the
            // exception at the end of this method.
            if (minionVO != null && level > 0)
            {
                this.MinionVO = minionVO;
                this.Level = level;

                if (isDefensive)
                {
                    // This subscription is removed in Reset, which is called at the start of the
                    // next InitComponents.
                    heroSwitchedSignal += SwitchAIMainTarget;
                }

                if(stoneList != null)
                {
                    // Every stone gets the same stonesLevel, and stones are applied before any
                    // component values are set.
                    foreach (StoneVO stone in stoneList)
                    {
                        AddStone(stone, stonesLevel);
                    }
                }

                int health = this.MinionVO.Levels[this.Level].Health;

                if (health > 0)
                {
                    IDefensiveComponent defensiveComponent = this.GetOrCreateComponent<IDefensiveComponent, DefensiveComponent>();
                    defensiveComponent.MinimumAmount = 0f;
                    // The tag list is cleared before it is filled, so a recycled minion does not
                    // collect tags from earlier configurations.
                    defensiveComponent.TagList.Clear();
                    defensiveComponent.TagList.AddTagByNames(this.MinionVO.DetectableTags);

                    // In the tutorial, Amount and MaximumAmount both come from the same override
                    // call, which also receives the level's health; otherwise the maximum is the
                    // level's health and Amount starts equal to it.
                    if (playerModel.UserStatus == UserStatus.InFTUE)
                    {
                        defensiveComponent.Amount = tutorialManager.GetStatsOverride(StatsOverrideType.DefensiveMinion, StatsOverrideField.Health, this.MinionVO.Id, health);
                        defensiveComponent.MaximumAmount = tutorialManager.GetStatsOverride(StatsOverrideType.DefensiveMinion, StatsOverrideField.Health, this.MinionVO.Id, health);
                    }
                    else
                    {
                        defensiveComponent.MaximumAmount = health;
                        defensiveComponent.Amount = defensiveComponent.MaximumAmount;
                    }

                    // The handler removes itself when it runs, so it fires once for each
                    // subscription.
                    defensiveComponent.OnDestroyed += this.DefensiveComponent_OnDestroyed;
                }

                if (this.MinionVO.Levels[this.Level].AttackValue > 0)
                {
                    IOffensiveComponent offensiveComponent = this.GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>();
                    offensiveComponent.Auto = true;
                    // The filter is cleared before adding, for the same reuse reason as the
                    // defensive tag list.
                    offensiveComponent.TagFilter.Clear();
                    offensiveComponent.TagFilter.AddFilterByNames(this.MinionVO.DetectionTags);

                    if (this.MinionVO.Projectile != null)
                    {
                        offensiveComponent.ProjectilePrefab = this.resourcesManager.GetResourceById<GameObject>(this.MinionVO.Projectile.PrefabAssetId);
                        offensiveComponent.ProjectilesCount = -1;

                        if(this.effectAnchor != null)
                        {
                            offensiveComponent.ProjectileAnchor = this.effectAnchor;
                        }

                        // The instancier gets stats built from this level and Original is pointed
                        // at the loaded projectile prefab; GetProjectileStatsVO later returns
                        // these stats.
                        this.ProjectileInstancier.Init(BriroTiaExtensions.ToProjectileStatsVO(this.MinionVO, level, false, false), this);
                        offensiveComponent.Instancier = this.ProjectileInstancier;
                        this.ProjectileInstancier.Original = offensiveComponent.ProjectilePrefab;
                    }
                    else
                    {
                        switch (this.MinionVO.AttackType)
                        {
                            case AttackType.AOE:
                                offensiveComponent.AOE = true;
                                offensiveComponent.AOEMultiplier = this.MinionVO.Levels[this.Level].AOEMultiplier;
                                IAOEEmitterComponent aoeEmitterComponent = this.GetOrCreateComponent<IAOEEmitterComponent, BriroTiaAOEEmitter>();
                                aoeEmitterComponent.DetectorRangeId = 0;
                                offensiveComponent.AOEEmitter = aoeEmitterComponent;
                                break;
                            default:
                                offensiveComponent = this.GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>();
                                offensiveComponent.Auto = true;
                                break;
                        }
                    }

                    EffectComponent effectComponent = this.GetComponent<EffectComponent>();
                    if(effectComponent != null)
                    {
                        if (minionVO.OnAttackEffectId != -1)
                        {
                            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttack, minionVO.OnAttackEffectId, playAtStart: true, effectAnchor, inheritRotation: true);
                        }

                        if (minionVO.OnDestroyedEffectId != -1)
                        {
                            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDestruction, minionVO.OnDestroyedEffectId, playAtStart: false, onDestroyedEffectAnchor, inheritRotation: true);
                        }

                        if (minionVO.OnSpawnEffectId != -1)
                        {
                            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSpawn, minionVO.OnSpawnEffectId, playAtStart: false, effectAnchor, false);
                        }

                        // Init receives the targeted anchor before the damage and skill-effect
                        // entries are registered; both of those use effect index 0.
                        effectComponent.Init(onTargetedAnchor);
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDamageToReceive, effectIndex: 0, playAtStart:true, onAttackedEffectAnchor, true);
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, effectIndex: 0, playAtStart: true, skillEffectAnchor, true);
                    }

                    
                    offensiveComponent.Rate = this.MinionVO.Levels[this.Level].AttackRate;
                    offensiveComponent.Delay = this.MinionVO.Levels[this.Level].AttackDelay;

                    // The tutorial override receives the level's attack value and its result is
                    // negated the same way as the normal value below.
                    if (playerModel.UserStatus == UserStatus.InFTUE)
                    {
                        offensiveComponent.SetAmount(0, -tutorialManager.GetStatsOverride(StatsOverrideType.DefensiveMinion, StatsOverrideField.AttackValue, this.MinionVO.Id, this.MinionVO.Levels[this.Level].AttackValue));

                    }
                    else
                    {
                        // The attack value is stored negated in slot 0, so AttackValue 40 becomes
                        // -40.
                        offensiveComponent.SetAmount(0, -this.MinionVO.Levels[this.Level].AttackValue);
                    }
                    offensiveComponent.NumberOfProjectilesByEmission = this.MinionVO.Levels[this.Level].NumberOfProjectilesByEmission;
                    offensiveComponent.Auto = true;
                }

                // Only the first two AttackRange entries are read, e.g. [0, 5] gives
                // DetectionRange(0, 5); with fewer than two entries no detector is configured.
                if (this.MinionVO.Levels[this.Level].AttackRange.Count > 1)
                {
                    IDetectorComponent detectorComponent = this.GetOrCreateComponent<IDetectorComponent, BriroTiaDetectionComponent>();
                    if (detectorComponent != null)
                    {
                        detectorComponent.SetDetectionRange(0, new DetectionRange(this.MinionVO.Levels[this.Level].AttackRange[0], this.MinionVO.Levels[this.Level].AttackRange[1]));
                        detectorComponent.TagFilter.AddFilterByNames(this.MinionVO.DetectionTags);
                    }
                    else
                    {
                        throw new Exception("Unable to get or cast the Detection Component");
                    }
                }
                
                // The detectable component is fetched, not created, so a prefab without one is not
                // marked active or tagged.
                IDetectableComponent detectableComponent = this.GetComponent<IDetectableComponent>();
                if (detectableComponent != null)
                {
                    detectableComponent.IsActive = true;
                    detectableComponent.TagList.AddTagByNames(this.MinionVO.DetectableTags);
                }

                if (this.MinionVO.Levels[this.Level].Speed > 0)
                {
                    // The movement component is fetched rather than created, so a level with
                    // positive speed expects the prefab to carry one already.
                    IMovementComponent movementComponent = base.GetComponent<IMovementComponent>();
                    movementComponent.Speed = this.MinionVO.Levels[this.Level].Speed;
                }

                InitPassiveSkill();
            }
            else
            {
                throw new Exception("Unable to init the AI. The MinionVO is null.");
            }
        }

        void SwitchAIMainTarget(UnitAI unit)
        {
            // The defensive component is read from the unit's component cache and becomes the
            // minion's objective.
            ObjectiveTarget = unit.GetCachedItemComponent<IDefensiveComponent>();
        }

        /// <summary>
        /// Runs when the minion's defensive component is destroyed: it switches off detectability
        /// on that component's GameObject so detectors stop picking it up, then detaches itself.
        /// </summary>
        protected void DefensiveComponent_OnDestroyed(object sender, EventArgs e)
        {
            IDefensiveComponent defensiveComponent = sender as IDefensiveComponent;

            IDetectableComponent detectableComponent = defensiveComponent.gameObject.GetComponent<IDetectableComponent>();
            if (detectableComponent != null)
            {
                detectableComponent.IsActive = false;
            }
            defensiveComponent.OnDestroyed -= this.DefensiveComponent_OnDestroyed;
        }

        /// <summary>
        /// Does nothing if there is no passive skill VO, if PrefabAssetId is -1 or if the prefab
        /// fails to load; a spawned object without an IPassiveSkill stays attached but is never
        /// initialised.
        /// </summary>
        private void InitPassiveSkill()
        {
            if (this.MinionVO.passiveSkillVO != null && this.MinionVO.passiveSkillVO.PrefabAssetId != -1)
            {
                GameObject passiveSkillPrefab = resourcesManager.GetResourceById<GameObject>(this.MinionVO.passiveSkillVO.PrefabAssetId);

                if (passiveSkillPrefab != null)
                {
                    // The prefab is instantiated through the DI container so its own [Inject]
                    // fields are filled.
                    GameObject passiveSkillObject = container.InstantiatePrefab(passiveSkillPrefab);
                    if (passiveSkillObject != null)
                    {
                        // The skill object is parented at the minion's local origin so it moves
                        // with the minion.
                        passiveSkillObject.transform.SetParent(this.transform);
                        passiveSkillObject.transform.localPosition = Vector3.zero;
                        IPassiveSkill passiveSkillScript = passiveSkillObject.GetComponent<IPassiveSkill>();
                        if (passiveSkillScript != null)
                        {
                            // One pooled instance is prepared for the main effect and one for each
                            // additional effect, and each pool grows one item at a time, before
                            // the skill is initialised.
                            visualEffectManager.InstantiatePool(this.MinionVO.passiveSkillVO.OnPassiveSkillEffectId, 1, PoolExpandMethods.OneAtATime);
                            for (int i = 0; i < this.MinionVO.passiveSkillVO.OnPassiveSkillAdditionalEffectId.Count; i++)
                            {
                                visualEffectManager.InstantiatePool(this.MinionVO.passiveSkillVO.OnPassiveSkillAdditionalEffectId[i], 1, PoolExpandMethods.OneAtATime);
                            }
                            passiveSkillScript.Init(this.MinionVO.passiveSkillVO, this.Level);
                        }
                    }                    
                }
            }
        }
        
        /// <summary>
        /// Only the current target is cleared; ObjectiveTarget keeps its value.
        /// </summary>
        public void SwitchToOriginalGoal()
        {
            this.SetCurrentTarget(null);
        }

        /// <summary>
        /// Returns the stats most recently given to the instancier, which InitComponents sets only
        /// when the minion has a projectile.
        /// </summary>
        public ProjectileStatsVO GetProjectileStatsVO()
        {
            return this.ProjectileInstancier.ProjectileStatsVO;
        }

        /// <summary>
        /// No work here; all configuration happens in InitComponents.
        /// </summary>
        public override void InitAI()
        {

        }

        public override void StartAI()
        {

        }

        /// <summary>
        /// Teardown only runs when a configuration is present; it stops, resets or clears each
        /// component that exists and restores the default facing.
        /// </summary>
        public override void Reset()
        {
            if(this.MinionVO != null)
            {
                if (isDefensive)
                {
                    heroSwitchedSignal -= SwitchAIMainTarget;
                }

                IAlterComponent alterComponent = this.GetComponent<IAlterComponent>();
                if (alterComponent != null)
                {
                    // Any running alteration is stopped before the other components are reset.
                    alterComponent.Stop();
                }

                IDetectorComponent detectorComponent = this.GetComponent<IDetectorComponent>();
                if (detectorComponent != null)
                {
                    detectorComponent.Reset();
                }

                IMovementComponent movementComponent = this.GetComponent<IMovementComponent>();
                if (movementComponent != null)
                {
                    movementComponent.Reset();
                }

                IOffensiveComponent offensiveComponent = this.GetComponent<IOffensiveComponent>();
                if (offensiveComponent != null)
                {
                    offensiveComponent.Reset();
                }

                IDefensiveComponent defensiveComponent = this.GetComponent<IDefensiveComponent>();
                if (defensiveComponent != null)
                {
                    defensiveComponent.Reset();
                }

                AnimationHeroShaders heroShadersAnim = GetComponent<AnimationHeroShaders>();
                if (heroShadersAnim != null)
                {
                    heroShadersAnim.SetDisintegration(1);
                }
                
                this.SetCurrentTarget(null);
                // The facing is reset to 180 degrees about the Y axis.
                this.transform.localEulerAngles = new Vector3(0, 180, 0);
                
            }

            // A null MinionVO marks the minion as unconfigured, so a repeated Reset does nothing
            // else.
            this.MinionVO = null;
        }
    }
}
