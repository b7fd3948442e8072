/*
 * Straight-flying projectile that fires its attack when the first target enters detection range,
 * and stops after a fixed lifetime. Init hooks the movement start and end events. Movement start
 * enables the timer and subscribes the detector; the detector's first enter event unsubscribes
 * itself and fires the offensive component once. Update counts lifeTime down while the projectile
 * moves and stops movement at zero, and Reset unhooks the movement events.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    public class LinearProjectile : BaseProjectileComponent
    {
        public GameObject projectile;
        /// <summary>
        /// Duration before the bullet destroy itself
        /// </summary>
        public float lifeTime;
        /// <summary>
        /// Counts down from lifeTime only while isMovementStarted is true. It is refilled on init
        /// and when it expires.
        /// </summary>
        private float lifeTimeTimer;
        /// <summary>
        /// Is the bullet fired
        /// </summary>
        private bool isMovementStarted = false;

        public override void InitComponents(ProjectileVO projectileVO, AttackType attackType, float attackRate, float attackDelay, float attackValue, float speed, IList<float> AOERange,
            float AOEMultiplier, int NumberOfProjectilesByEmission, TagFilter tagFilters)
        {
            base.InitComponents(projectileVO, attackType, attackRate, attackDelay, attackValue, speed, AOERange,
                AOEMultiplier, NumberOfProjectilesByEmission, tagFilters);

            IMovementComponent movementComponent = GetCachedItemComponent<IMovementComponent>();
            movementComponent.OnMovementStarted += OnMovementStarted;
            movementComponent.OnMovementEnded += OnMovementEnded;

            lifeTimeTimer = lifeTime;
            isMovementStarted = false;
        }

        public override void Reset()
        {
            base.Reset();

            IMovementComponent movementComponent = GetCachedItemComponent<IMovementComponent>();
            movementComponent.OnMovementStarted -= OnMovementStarted;
            movementComponent.OnMovementEnded -= OnMovementEnded;
        }

        private void OnMovementEnded(object sender, EventArgs e)
        {
            (sender as IMovementComponent).OnMovementEnded -= OnMovementEnded;
        }

        private void OnMovementStarted(object sender, EventArgs e)
        {
            isMovementStarted = true;

            IDetectorComponent detectorComponent = GetCachedItemComponent<IDetectorComponent>();
            // Removing before adding keeps at most one AttackTarget subscription, even if movement
            // starts again.
            detectorComponent.OnDetectionRangeEnter -= AttackTarget;
            detectorComponent.OnDetectionRangeEnter += AttackTarget;

            (sender as IMovementComponent).OnMovementStarted -= OnMovementStarted;
        }

        private void AttackTarget(object sender, DetectorComponentEventArgs e)
        {
            IDetectorComponent detectorComponent = GetCachedItemComponent<IDetectorComponent>();
            // Unsubscribes so only the first detection triggers an emission.
            detectorComponent.OnDetectionRangeEnter -= AttackTarget;

            IOffensiveComponent offensiveComponent = GetCachedItemComponent<Zendenor.OffensiveComponent>();
            offensiveComponent.Emit();
        }

        private void Update()
        {
            if (isMovementStarted)
            {
                lifeTimeTimer -= Time.deltaTime;
                // For example, with lifeTime 2 at 60 frames per second, movement stops after about
                // 120 frames. The timer is then refilled, and it waits for the next movement
                // start.
                if (lifeTimeTimer <= 0)
                {
                    IMovementComponent movementComponent = GetCachedItemComponent<IMovementComponent>();
                    if (movementComponent != null)
                    {
                        movementComponent.Stop();
                        isMovementStarted = false;
                        lifeTimeTimer = lifeTime;
                    }
                }
            }
        }
    }
}
