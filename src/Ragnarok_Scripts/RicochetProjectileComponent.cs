/*
 * Projectile that bounces between several enemies, launched by its owner's own emission. SetOwner
 * subscribes to the owner's offensive component, and on the owner's next emission the projectile
 * takes the owner's target and flies to it. Each arrival sets the offensive target and emits. The
 * emission handler records the enemy and counts the hit, then either resets once the count from
 * Init is reached or asks a pair of signals for the nearest unit not yet hit and flies on if it is
 * within maxDistance. A targeted enemy being destroyed resets the projectile.
 */
using Zendenor;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class RicochetProjectileComponent : BaseProjectileComponent
    {
        [Inject]
        MapSignal.FindNearestUnitSignal findNearestUnitSignal;
        [Inject]
        MapSignal.SendNearestUnitSignal sendNearestUnitSignal;

        /// <summary>
        /// Hits made in the current bounce chain; zeroed in InitComponents.
        /// </summary>
        private int currentNbElementAttacked;
        /// <summary>
        /// Set in Init from the level's Duration truncated to an int, so 2.9 gives 2 hits.
        /// </summary>
        private int nbElementToAttack;
        private float maxDistance;

        private IDefensiveComponent enemy;
        private IOffensiveComponent ownerOffensiveComponent;

        private IOffensiveComponent offensiveComponent;

        /// <summary>
        /// Excluded from the nearest-unit search so no enemy is hit twice in one chain.
        /// </summary>
        private IList<IDefensiveComponent> attackedEnemiesList = new List<IDefensiveComponent>();

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            // currentLevel is used as a direct index into Levels, so it must be in range.
            nbElementToAttack = (int)passiveSkillVO.Levels[currentLevel].Duration;
            maxDistance = passiveSkillVO.Levels[currentLevel].PassiveSkillStats.Distance;
        }

        private void SetNearestEnemy(IDefensiveComponent enemy)
        {
            this.enemy = enemy;
        }

        /// <summary>
        /// Sets up the offensive and movement components directly, without calling
        /// base.InitComponents.
        /// </summary>
        public override void InitComponents(ProjectileVO projectileVO, AttackType attackType, float attackRate, float attackDelay, float attackValue, float speed, IList<float> AOERange, float AOEMultiplier, int NumberOfProjectilesByEmission, TagFilter tagFilters)
        {
            currentNbElementAttacked = 0;
            attackedEnemiesList.Clear();

            if (projectileVO != null)
            {
                this.ProjectileVO = projectileVO;

                if (offensiveComponent == null)
                {
                    offensiveComponent = GetCachedItemComponent<OffensiveComponent>();
                }

                if (attackType == AttackType.AOE)
                {
                    // For AOE, a detector and an AOE emitter are fetched or created. Detection
                    // range 0 is set from AOERange[0] and AOERange[1], so AOERange must hold at
                    // least two values.
                    BaseDetectorComponent detectorComponent = GetCachedItemOrCreateComponent<BriroTiaDetectionComponent>();
                    offensiveComponent.AOE = true;
                    offensiveComponent.AOEMultiplier = AOEMultiplier;
                    offensiveComponent.ProjectilesCount = -1;
                    offensiveComponent.NumberOfProjectilesByEmission = NumberOfProjectilesByEmission;
                    detectorComponent.SetDetectionRange(0, new Zendenor.GamePlay.Components.Detection.DetectionRange(AOERange[0], AOERange[1]));

                    IAOEEmitterComponent aoeEmitter = GetCachedItemOrCreateComponent<BriroTiaAOEEmitter>();
                    aoeEmitter.DetectorRangeId = 0;
                    offensiveComponent.AOEEmitter = aoeEmitter;
                    detectorComponent.TagFilter.CopyFilter(tagFilters);
                }
                else
                {
                    offensiveComponent.AOE = false;
                }

                offensiveComponent.Rate = attackRate;
                offensiveComponent.Delay = attackDelay;
                offensiveComponent.SetAmount(0, attackValue);

                IMovementComponent movementComponent = MovementComponent;
                // A speed of zero or less keeps the movement component's current speed.
                if (speed > 0)
                {
                    movementComponent.Speed = speed;
                }


                effectComponent = GetComponent<EffectComponent>();
                // An OnAttackEffectId of -1 skips adding the attack effect.
                if (effectComponent != null && ProjectileVO.OnAttackEffectId != -1)
                {
                    effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttack, ProjectileVO.OnAttackEffectId);
                }
            }
            else
            {
                throw new Exception("Unable to init the AI. The HeroVO is null.");
            }
        }

        public void HeroOffensiveComponent_OnEmission(object sender, EventArgs e)
        {
            // Unsubscribes first, so only one owner emission launches this projectile.
            ownerOffensiveComponent.OnEmission -= HeroOffensiveComponent_OnEmission;

            if (MovementComponent != null && ownerOffensiveComponent != null)
            {
                enemy = ownerOffensiveComponent.Target as IDefensiveComponent;
                // Watching OnDestroyed lets the chain reset if the first target dies while the
                // projectile is in flight.
                enemy.OnDestroyed += NewEnemy_OnDestroyed;

                MovementComponent.OnMovementCompleted += ProjectileMovementComponent_OnMovementCompleted;
                MovementComponent.Target = new MovementTarget(ownerOffensiveComponent.Target.gameObject.transform);
                MovementComponent.Move();
            }
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, EventArgs e)
        {
            if (enemy != null)
            {
                enemy.OnDestroyed -= NewEnemy_OnDestroyed;
                attackedEnemiesList.Add(enemy);
            }

            // Removed at once, so each arrival counts only one emission.
            OffensiveComponent.OnEmission -= OffensiveComponent_OnEmissionReceived;

            currentNbElementAttacked++;

            // With nbElementToAttack 3, the third emission brings the count to 3 and resets.
            if (currentNbElementAttacked >= nbElementToAttack)
            {
                Reset();
            }
            else
            {
                // The reply signal is hooked only around Fire, so a reply is read only if it
                // arrives during that call.
                sendNearestUnitSignal += SetNearestEnemy;
                // Searches main units, towers and walls, and excludes those already hit.
                findNearestUnitSignal.Fire(transform.position, AttackTargetType.Main | AttackTargetType.Tower | AttackTargetType.Wall, attackedEnemiesList);
                sendNearestUnitSignal -= SetNearestEnemy;

                if (enemy != null)
                {
                    float dist = Vector3.Distance(transform.position, enemy.gameObject.transform.position);
                    if (dist <= maxDistance)
                    {
                        MovementComponent.Target = new MovementTarget(enemy.gameObject.transform);
                        MovementComponent.OnMovementCompleted += ProjectileMovementComponent_OnMovementCompleted;
                        MovementComponent.Move();
                        enemy.OnDestroyed += NewEnemy_OnDestroyed;
                    }
                    else
                    {
                        Reset();
                    }
                }
                else
                {
                    Reset();
                }
            }
        }

        private void NewEnemy_OnDestroyed(object sender, EventArgs e)
        {
            IDefensiveComponent defensiveComponent = sender as IDefensiveComponent;
            defensiveComponent.OnDestroyed -= NewEnemy_OnDestroyed;
            // Any targeted enemy dying ends the whole chain, not only the current hop.
            Reset();
        }

        private void ProjectileMovementComponent_OnMovementCompleted(object sender, EventArgs e)
        {
            if (sender is IMovementComponent)
            {
                IMovementComponent movementComponent = sender as IMovementComponent;
                // On arrival, clears the movement target and emits at the enemy;
                // OffensiveComponent_OnEmissionReceived then decides the next hop.
                movementComponent.OnMovementCompleted -= ProjectileMovementComponent_OnMovementCompleted;
                movementComponent.Target = null;

                OffensiveComponent.Target = enemy;
                OffensiveComponent.OnEmission += OffensiveComponent_OnEmissionReceived;
                OffensiveComponent.Emit();
            }
        }

        public override void Reset()
        {
            base.Reset();
        }

        public override void SetOwner(IItemComponent owner)
        {
            base.SetOwner(owner);

            // The owner must have an IOffensiveComponent. Each SetOwner call adds one
            // subscription, which is removed on the first owner emission.
            ownerOffensiveComponent = Owner.gameObject.GetComponent<IOffensiveComponent>();
            ownerOffensiveComponent.OnEmission += HeroOffensiveComponent_OnEmission;
        }
    }
}
