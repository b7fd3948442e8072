/*
 * Pooled projectile behaviour: the nested Pool parks new projectiles far away and inactive, and on
 * despawn stops the trail and resets the object. InitComponents sets up attack, optional area
 * damage with a detector, speed and visual effects from a ProjectileVO and the shooter's values.
 * When an Owner is set, the projectile also copies the owner's offensive tag filter, so SetOwner
 * must be called before InitComponents for that copy to happen.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class BaseProjectileComponent : BaseItemComponent, IProjectileComponent
    {
        public class Pool : MemoryPool<BaseProjectileComponent>
        {
            protected override void OnCreated(BaseProjectileComponent item)
            {
                // New pool items are moved far from the play area and disabled until they are
                // spawned.
                item.transform.position = Vector3.one * 10000f;
                item.gameObject.SetActive(false);
            }

            protected override void OnSpawned(BaseProjectileComponent item)
            {
            }
            
            protected override void OnDespawned(BaseProjectileComponent item)
            {
                // The trail is stopped before Reset disables the object.
                item.RemoveTrailEffect();
                item.Reset();
            }

            protected override void Reinitialize(BaseProjectileComponent item)
            {
            }

        }

        public IItemComponent Owner { get; set; }
        public ProjectileVO ProjectileVO { get; protected set; }

        public Transform effectAnchor;
        public TrailRenderer trailEffect;
        /// <summary>
        /// Number of seconds passed to Stop when the trail effect is removed on despawn.
        /// </summary>
        private float trailEffectTime = 1.5f;

        private IOffensiveComponent offensiveComponent;
        private IVisualEffect trailVisualEffect;

        protected EffectComponent effectComponent;

        public IMovementComponent MovementComponent
        {
            get
            {
                return this.GetCachedItemComponent<IMovementComponent>();
            }
        }

        public IOffensiveComponent OffensiveComponent
        {
            get
            {
                return this.GetCachedItemComponent<IOffensiveComponent>();
            }
        }

        /// <summary>
        /// AOERange needs at least two entries for area attacks: the first is the inner detection
        /// bound, and the second is both the outer bound and the effect scale.
        /// </summary>
        public virtual void InitComponents(ProjectileVO projectileVO, AttackType attackType, float attackRate, float attackDelay, float attackValue, float speed, System.Collections.Generic.IList<float> AOERange, float AOEMultiplier, int NumberOfProjectilesByEmission, TagFilter detectorTagFilter)
        {
        
            
            if (projectileVO != null)
            {
                // The offensive component is looked up once and kept for later calls.
                if (offensiveComponent == null)
                {
                    offensiveComponent = OffensiveComponent;
                }
                this.ProjectileVO = projectileVO;

                float effectScale = 0;

                if (attackType == AttackType.AOE)
                {
                    IDetectorComponent detectorComponent = this.GetCachedItemOrCreateComponent<BriroTiaDetectionComponent>();
                    
                    offensiveComponent.AOE = true;
                    offensiveComponent.AOEMultiplier = AOEMultiplier;
                    offensiveComponent.ProjectilesCount = -1;
                    offensiveComponent.NumberOfProjectilesByEmission = NumberOfProjectilesByEmission;
                    // For example, an AOERange of [0, 3] gives DetectionRange(0, 3) and an effects
                    // scale of 3; non-area projectiles keep a scale of 0.
                    effectScale = AOERange[1];
                    detectorComponent.SetDetectionRange(0, new DetectionRange(AOERange[0], effectScale));
                    IAOEEmitterComponent aoeEmitterComponent = this.GetCachedItemOrCreateComponent<BriroTiaAOEEmitter>();
                    aoeEmitterComponent.DetectorRangeId = 0;
                    offensiveComponent.AOEEmitter = aoeEmitterComponent;
                    // The detector uses the tag filter passed in by the caller, while the
                    // offensive filter below is taken from the owner.
                    detectorComponent.TagFilter.CopyFilter(detectorTagFilter);
                    
                }
                else
                {
                    offensiveComponent.AOE = false;
                }

                
                if (Owner != null)
                {
                    IOffensiveComponent tempOffensiveComponent = Owner.gameObject.GetComponent<IOffensiveComponent>();
                    // The owner's GameObject must carry an IOffensiveComponent, since its filter
                    // is read without a null check.
                    offensiveComponent.TagFilter.CopyFilter(tempOffensiveComponent.TagFilter);
                }

                offensiveComponent.Rate = attackRate;
                offensiveComponent.Delay = attackDelay;
                // The attack value is stored as given, with no sign change, unlike the minion
                // setup, which negates it.
                offensiveComponent.SetAmount(0, attackValue);

                // With a speed of 0 or below, the movement component keeps its previous speed.
                if (speed > 0)
                {
                    IMovementComponent movementComponent = MovementComponent;
                    movementComponent.Speed = speed;
                }

                effectComponent = GetComponent<EffectComponent>();
                if (effectComponent != null)
                {
                    if (this.ProjectileVO.OnAttackEffectId != -1)
                    {
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttack, this.ProjectileVO.OnAttackEffectId, playAtStart: false, effectAnchor: null, inheritRotation: false);
                    }
                    
                    if (this.ProjectileVO.OnAttackShieldEffectId.HasValue)
                    {
                        if (this.ProjectileVO.OnAttackShieldEffectId.Value != -1)
                        {
                            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttackShield, this.ProjectileVO.OnAttackShieldEffectId.Value, playAtStart: false, effectAnchor: null, inheritRotation: false);
                        }
                    }

                    if (this.ProjectileVO.OnDamageEffectId != -1)
                    {
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDamageToGive, this.ProjectileVO.OnDamageEffectId, playAtStart: false, effectAnchor: null, inheritRotation: false);
                    }

                    // Trail Effect 
                    if (this.ProjectileVO.TrailEffectId != -1)
                    {
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.Continuous, this.ProjectileVO.TrailEffectId, playAtStart: true, effectAnchor: null, inheritRotation: false);
                        // The continuous trail starts at once, and its handle is kept so
                        // RemoveTrailEffect can stop it on despawn.
                        trailVisualEffect = effectComponent.PlayEffect(VisualEffectActions.Continuous);
                    }

                    // Applied to every effect on the component, including 0 for projectiles
                    // without area damage.
                    effectComponent.EffectsScale = effectScale;
                }
            }
            else
            {
                throw new System.Exception("Unable to init the AI. The HeroVO is null.");
            }
        }

        /// <summary>
        /// Stops the trail over trailEffectTime seconds and drops the handle, so a second call does
        /// nothing.
        /// </summary>
        void RemoveTrailEffect()
        {
            if(trailVisualEffect != null)
            {
                trailVisualEffect.Stop(trailEffectTime);
                trailVisualEffect = null;
            }
        }

        public override void Reset()
        {
            // The object is disabled and moved far away instead of destroyed, so the pool can
            // reuse it.
            this.gameObject.SetActive(false);
            this.transform.position = Vector3.one * 999999f;
        }

        public virtual void SetOwner(IItemComponent owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Clears the stored trail points each time the object is enabled, so the trail does not
        /// stretch from its parked or previous position.
        /// </summary>
        private void OnEnable()
        {
            if(trailEffect!=null)
                trailEffect.Clear();
        }
    }
}
