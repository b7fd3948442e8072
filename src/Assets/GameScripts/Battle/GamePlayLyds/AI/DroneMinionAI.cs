/*
 * Turns a MinionVO level entry into live settings on a reused drone GameObject: health, attack
 * (projectile, area or plain), visual effects, detection range, detectability and speed. Each is
 * added or updated only when the level data calls for it. Reset clears these settings and runs
 * first in every InitComponents, while MinionVO still holds the previous configuration, so a
 * recycled object is cleared before it is set up again. Unlike MinionAI, this setup prepares
 * effect pools, applies no tutorial overrides, adds no stones, subscribes to no hero-switch signal
 * and starts no passive skill.
 */
using System;
using UnityEngine;
using Zenject;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;


namespace BriroTia
{
    /// <summary>
    /// Both overrides replace the MinionAI versions outright; neither one calls the base method, so
    /// none of the base setup or teardown runs for a drone.
    /// </summary>
    public class DroneMinionAI : MinionAI
    {
        /// <summary>
        /// These injected fields are private to this class and separate from the same-named private
        /// fields in MinionAI, which only the base code reads.
        /// </summary>
        [Inject]
        private VisualEffectManager visualEffectManager;
        [Inject]
        private GlobalResourcesManager resourcesManager;
        [Inject]
        private DiContainer container;

        public DroneMinionAI() : base() { }

        public override void InitComponents(MinionVO minionVO, int level, bool isDefensive = false, System.Collections.Generic.IList<StoneVO> stoneList = null, int stonesLevel = -1)
        {
            // Reset reads MinionVO, so it must run before MinionVO is overwritten; on a fresh
            // object MinionVO is null and Reset does nothing but set it to null again.
            this.Reset();

            this.isDefensive = isDefensive;

            // Level 0 is accepted here. Level is used directly as an index into MinionVO.Levels,
            // so it must also be below the number of levels.
            if (minionVO != null && level >= 0)
            {
                this.MinionVO = minionVO;
                this.Level = level;
                
                // A level with zero health gets no defensive setup at all, so nothing is tagged as
                // destroyable and no destroy handler is attached.
                if (this.MinionVO.Levels[this.Level].Health > 0)
                {
                    IDefensiveComponent defensiveComponent = this.GetOrCreateComponent<IDefensiveComponent, DefensiveComponent>();
                    defensiveComponent.MinimumAmount = 0f;
                    defensiveComponent.MaximumAmount = this.MinionVO.Levels[this.Level].Health;
                    // Amount is set after MaximumAmount so the drone starts at full health; a
                    // level with Health 120 gives a maximum of 120 and a current amount of 120.
                    defensiveComponent.Amount = defensiveComponent.MaximumAmount;
                    defensiveComponent.OnDestroyed += this.DefensiveComponent_OnDestroyed;
                    defensiveComponent.TagList.AddTagByNames(this.MinionVO.DetectableTags);
                }
                
                if (this.MinionVO.Levels[this.Level].AttackValue > 0)
                {
                    IOffensiveComponent offensiveComponent = this.GetOrCreateComponent<IOffensiveComponent, OffensiveComponent>();
                    offensiveComponent.Auto = true;
                    if (this.MinionVO.Projectile != null)
                    {
                        offensiveComponent.ProjectilePrefab = this.resourcesManager.GetResourceById<GameObject>(this.MinionVO.Projectile.PrefabAssetId);
                        offensiveComponent.ProjectilesCount = -1;
                        if (this.effectAnchor != null)
                        {
                            offensiveComponent.ProjectileAnchor = this.effectAnchor;
                        }

                        // The instancier gets stats built from this level, and Original is set to
                        // the prefab it is meant to clone.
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
                    if (effectComponent != null)
                    {
                        // One pooled instance is prepared for each of the three effect ids, before
                        // the -1 checks below decide which effects are registered.
                        visualEffectManager.InstantiatePool(minionVO.OnAttackEffectId, 1);
                        visualEffectManager.InstantiatePool(minionVO.OnDestroyedEffectId, 1);
                        visualEffectManager.InstantiatePool(minionVO.OnSpawnEffectId, 1);                      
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

                        // Init takes the targeted anchor before the damage and skill-effect
                        // entries, which both use effect index 0, are registered.
                        effectComponent.Init(onTargetedAnchor);
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDamageToReceive, effectIndex: 0, playAtStart: true, onAttackedEffectAnchor, true);
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, effectIndex: 0, playAtStart: true, skillEffectAnchor, true);
                    }


                    offensiveComponent.TagFilter.AddFilterByNames(this.MinionVO.DetectionTags);
                    offensiveComponent.Rate = this.MinionVO.Levels[this.Level].AttackRate;
                    offensiveComponent.Delay = this.MinionVO.Levels[this.Level].AttackDelay;
                    // The attack value is stored negated in slot 0, so AttackValue 25 becomes -25.
                    offensiveComponent.SetAmount(0, -this.MinionVO.Levels[this.Level].AttackValue);
                    offensiveComponent.NumberOfProjectilesByEmission = this.MinionVO.Levels[this.Level].NumberOfProjectilesByEmission;
                    // Auto is set again after every branch above, including the AOE branch.
                    offensiveComponent.Auto = true;
                }

                

                // Only the first two AttackRange entries are read, e.g. [1.5, 6] gives
                // DetectionRange(1.5, 6); with zero or one entry no detector is set up.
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
                
                // The detectable component is only fetched, not created; if the prefab has none,
                // the drone is simply not marked detectable.
                IDetectableComponent detectableComponent = this.GetComponent<IDetectableComponent>();
                if (detectableComponent != null)
                {
                    detectableComponent.IsActive = true;
                    detectableComponent.TagList.AddTagByNames(this.MinionVO.DetectableTags);
                }

                // The movement component is fetched rather than created, so a level with positive
                // speed expects the prefab to carry one already.
                if (this.MinionVO.Levels[this.Level].Speed > 0)
                {
                    IMovementComponent movementComponent = base.GetComponent<IMovementComponent>();
                    movementComponent.Speed = this.MinionVO.Levels[this.Level].Speed;
                }
            }
            else
            {
                // This is also thrown for a negative level, not only for a null MinionVO.
                throw new Exception("Unable to init the AI. The MinionVO is null.");
            }
        }

        /// <summary>
        /// Teardown only runs when a configuration is present. Tag filters and detection ranges are
        /// cleared so the next InitComponents adds to empty lists instead of appending to old
        /// entries.
        /// </summary>
        public override void Reset()
        {
            if (this.MinionVO != null)
            {
                IDetectorComponent detectorComponent = this.GetComponent<IDetectorComponent>();
                if ( detectorComponent != null)
                {
                    detectorComponent.Reset();
                    detectorComponent.TagFilter.Clear();
                    detectorComponent.DetectionRanges.Clear();
                }

                IDetectableComponent detectableComponent = this.GetComponent<IDetectableComponent>();
                if (detectableComponent != null)
                {
                    detectableComponent.Reset();
                    detectableComponent.TagList.Clear();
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
                    // Health is refilled to the current maximum instead of calling the defensive
                    // component's Reset.
                    defensiveComponent.Amount = defensiveComponent.MaximumAmount;
                }

                AnimationHeroShaders heroShadersAnim = GetComponent<AnimationHeroShaders>() ;
                if (heroShadersAnim != null)
                {
                    heroShadersAnim.SetDisintegration(1);
                }
                
                // The target is cleared and the facing is reset to 180 degrees about the Y axis,
                // ready for the next spawn.
                this.SetCurrentTarget(null);
                this.transform.localEulerAngles = new Vector3(0, 180, 0);
            }

            // A null MinionVO marks the object as unconfigured, so a second Reset call does
            // nothing else.
            this.MinionVO = null;
        }
    }
}
