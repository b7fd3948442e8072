/*
 * Artillery projectile that shows a ground zone marker during flight and plays its impact effects
 * on landing. Init hooks movement start, movement end and the offensive emission. Movement start
 * spawns a pooled zone indicator at the movement target, sizes it from detector range 0 and fires
 * a tutorial signal with that range and position. Movement end plays either the shield hit effects
 * or the ground impact effects, and then despawns the indicator. Each handler unsubscribes itself,
 * and Reset removes all three in case they never ran.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class ZoneProjectile : BaseProjectileComponent
    {
        [Inject]
        public ArtilleryProjectileZoneIndicator.Pool ArtilleryProjectileZoneIndicatorPool;
        [Inject]
        public TutorialSignal.ArtilleryAttackSignal tutorialArtilleryAttackSignal;

        /// <summary>
        /// Length of the downward ray used to snap the impact onto the map.
        /// </summary>
        private const int MaxRayDistance = 5;

        public GameObject projectile;
        public GameObject RangeIndicator { get; private set; }
        private ArtilleryProjectileZoneIndicator indicator;
        /// <summary>
        /// Cleared after a shield impact, so the next landing uses the ground impact unless it is
        /// set again.
        /// </summary>
        public bool IsAttackingShield { get; set; }
        private int mapLayer;

        private void Start()
        {
            // Resolved once in Start; the raycast mask is built from it as 1 << mapLayer.
            mapLayer = LayerMask.NameToLayer("Map");
        }

        public override void InitComponents(ProjectileVO projectileVO, AttackType attackType, float attackRate, float attackDelay, float attackValue, float speed, IList<float> AOERange,
            float AOEMultiplier, int NumberOfProjectilesByEmission, TagFilter tagFilters)
        {
            base.InitComponents(projectileVO, attackType, attackRate, attackDelay, attackValue, speed, AOERange,
                AOEMultiplier, NumberOfProjectilesByEmission, tagFilters);

            IMovementComponent movementComponent = GetCachedItemComponent<IMovementComponent>();
            movementComponent.OnMovementStarted += OnMovementStarted;
            movementComponent.OnMovementEnded += OnMovementEnded;

            OffensiveComponent.OnEmission += OnAttackApplied;
        }

        public override void Reset()
        {
            base.Reset();

            IMovementComponent movementComponent = GetCachedItemComponent<IMovementComponent>();
            movementComponent.OnMovementStarted -= OnMovementStarted;
            movementComponent.OnMovementEnded -= OnMovementEnded;

            OffensiveComponent.OnEmission -= OnAttackApplied;
        }

        private void OnMovementEnded(object sender, EventArgs e)
        {
            (sender as IMovementComponent).OnMovementEnded -= OnMovementEnded;

            EffectComponent effectComponent = GetComponent<EffectComponent>();
            if (effectComponent != null)
            {
                if (IsAttackingShield)
                {
                    effectComponent.PlayEffect(VisualEffectActions.OnDamageToGive);
                    effectComponent.PlayEffect(VisualEffectActions.OnAttackShield);
                    IsAttackingShield = false;
                }
                else
                {
                    RaycastHit hit;

                    Ray ray = new Ray(gameObject.transform.position, Vector3.down);

                    // If no map surface lies within five units below, the projectile stays where
                    // it is for the effects.
                    if (Physics.Raycast(ray, out hit, MaxRayDistance, 1 << mapLayer))
                    {
                        gameObject.transform.position = hit.point;
                    }

                    effectComponent.PlayEffect(VisualEffectActions.OnDamageToGive);
                    effectComponent.PlayEffect(VisualEffectActions.OnAttack);
                }
            }

            // Returns the indicator spawned at movement start to the pool.
            ArtilleryProjectileZoneIndicatorPool.Despawn(indicator);
        }

        private void OnAttackApplied(object sender, EventArgs e)
        {
            OffensiveComponent.OnEmission -= OnAttackApplied;
        }

        private void OnMovementStarted(object sender, EventArgs e)
        {
            (sender as IMovementComponent).OnMovementStarted -= OnMovementStarted;

            indicator = ArtilleryProjectileZoneIndicatorPool.Spawn();
            // Raised 0.1 units above the target position so the marker sits just over the ground.
            indicator.transform.position = GetComponent<IMovementComponent>().Target.Position + new Vector3(0, 0.1f, 0);

            IDetectorComponent detectorComponent = GetCachedItemComponent<IDetectorComponent>();
            float range = detectorComponent.GetDetectionRange(0).max;
            indicator.SetRange(range);

            tutorialArtilleryAttackSignal.Fire(range, indicator.transform.position);
        }
    }
}
