/*
 * Chain-lightning projectile that jumps from enemy to enemy and stuns each one it hits. The public
 * InitComponents overload stores the owner's data and places the projectile at the owner's effect
 * anchor, then calls the override. The override picks the nearest enemy not yet hit and, if that
 * enemy is within maxDistance, wires up the movement and offensive components and starts moving.
 * Each arrival triggers an emission. The emission handler stuns and records the receiver, then
 * looks for the next enemy until the hop count runs out, no enemy is left or the next one is too
 * far. Recycle unhooks the components and schedules Reset five seconds later.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class ElectricProjectile : BaseProjectileComponent
    {
        [Inject] private PathfindingController pathfindingController;
        [Inject] private BattleSignal.FloatingTextSignal floatingTextSignal;
        [Inject] private GameDataModel gameDataModel;

        [SerializeField] private TrailRenderer electricTrail;
        [SerializeField] private ParticleSystem electricParticle;
        [SerializeField] private GameObject arrow; // indicateur vers l'enemie a toucher

        private IMovementComponent movementComponent;
        private IOffensiveComponent offensiveComponent;
        private IDefensiveComponent enemy;
        /// <summary>
        /// Enemies already hit in the current chain. They are passed to the nearest-enemy search as
        /// exclusions and cleared in Recycle.
        /// </summary>
        private List<IDefensiveComponent> attackedEnemiesList = new List<IDefensiveComponent>();

        private IDetectorComponent ownerDetectorComponent;
        /// <summary>
        /// Hops left in the chain. It is overwritten by nbTravel on each init and decremented after
        /// every emission.
        /// </summary>
        private int nbElementToAttack = 3;
        /// <summary>
        /// Lets the trail and particles start on the first hit only, so the first flight of each
        /// chain has no trail.
        /// </summary>
        private bool isFirstHit = true;

        private int failSkillId;
        private int stunEffectId;
        private float stunDuration;

        private EffectComponent ownerEffectComponent;
        /// <summary>
        /// Largest allowed distance from the projectile to the next enemy; a farther enemy ends the
        /// chain.
        /// </summary>
        private float maxDistance;

       
        /// <summary>
        /// Passed to GetNearestEnemy to choose which side is searched. It is set from whether the
        /// tag filter holds TAG1.
        /// </summary>
        private bool isAttacker;

        private Vector3 size = Vector3.one * 1.5f;

        /// <summary>
        /// Turns the visuals off whenever the object is disabled, including when no enemy is found
        /// at init.
        /// </summary>
        private void OnDisable()
        {
            electricTrail.enabled = false;
            electricParticle.Stop();
        }

        /// <summary>
        /// This overload has to be used rather than the override alone, because it sets
        /// maxDistance, isAttacker and the hop count that the override reads. Otherwise those
        /// fields keep their values from the previous use.
        /// </summary>
        public void InitComponents(ProjectileVO projectileVO, AttackType attackType, float attackRate, float attackDelay, float attackValue, float speed, IList<float> AOERange,
            float AOEMultiplier, int NumberOfProjectilesByEmission, TagFilter tagFilters, Transform owner, float maxDistance, int nbTravel,
            int failSkillId, int stunEffectId, float stunDuration)
        {
            // Reset on each reuse so the trail comes back only from the first hit of this chain.
            isFirstHit = true;
            IAISharedInformations ownerIA = owner.GetComponent<IAISharedInformations>();
            this.stunDuration = stunDuration;
            this.stunEffectId = stunEffectId;
            this.failSkillId = failSkillId;
            nbElementToAttack = nbTravel;
            this.maxDistance = maxDistance;
            arrow.SetActive(true);

            // Prefers the owner's effect anchor so the bolt starts from the visual emission point,
            // and falls back to the owner's position.
            if (ownerIA != null && ownerIA.EffectAnchor != null)
            {
                gameObject.transform.position = ownerIA.EffectAnchor.position;
            }
            else
            {
                gameObject.transform.position = owner.position;
            }

            // Must be set before the override runs, because the enemy search there reads it.
            isAttacker = tagFilters.HasTag(InternalTag.TAG1);
            ownerEffectComponent = owner.GetComponent<EffectComponent>();
            InitComponents(projectileVO, attackType, attackRate, attackDelay, attackValue, speed, AOERange,
                AOEMultiplier, NumberOfProjectilesByEmission, tagFilters);
        }


        public override void InitComponents(ProjectileVO projectileVO, AttackType attackType, float attackRate, float attackDelay, float attackValue, float speed, IList<float> AOERange,
            float AOEMultiplier, int NumberOfProjectilesByEmission, TagFilter tagFilters)
        {
            // attackedEnemiesList has been cleared by Recycle after an earlier chain, so the first
            // target is simply the nearest enemy.
            enemy = pathfindingController.GetNearestEnemy(isAttacker, gameObject.transform.position,
                attackedEnemiesList);
            if (enemy != null)
            {
                float dist = Vector3.Distance(gameObject.transform.position, enemy.gameObject.transform.position);
                if (dist <= maxDistance)
                {
                    // The attack value is passed to the base negated, so a value of 20 arrives
                    // there as -20.
                    base.InitComponents(projectileVO, attackType, attackRate, attackDelay, -attackValue, speed, AOERange,
                        AOEMultiplier, NumberOfProjectilesByEmission, tagFilters);

                    movementComponent = GetCachedItemComponent<IMovementComponent>();
                    // Subscribing before Move means the end of this flight calls OnMovementEnded,
                    // which then unsubscribes itself.
                    movementComponent.OnMovementEnded += OnMovementEnded;
                    movementComponent.Target = new MovementTarget(GetNearestImpactPoint(enemy));

                    offensiveComponent = GetCachedItemComponent<IOffensiveComponent>();
                    offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
                    offensiveComponent.Target = enemy;

                    gameObject.SetActive(true);
                    movementComponent.Move();
                }
                else
                {
                    //se contenter d'afficher la texte et l'effet d'echec
                    if (ownerEffectComponent != null)
                    {
                        // Out of range: only the owner's fail effect plays, and the projectile is
                        // recycled without flying.
                        ownerEffectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, failSkillId, ownerEffectComponent.transform, null, false, false);
                        ownerEffectComponent.PlayEffect(VisualEffectActions.OnSkillEffectApplied);
                    }
                    Recycle();
                }
            }
            else
            {
                // No enemy at all: the projectile only hides. Recycle is not called, so no Reset
                // is scheduled.
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the impact point nearest to the projectile, or the target's own transform when
        /// it has none. For example, with points at distances 4 and 2, the second one is picked.
        /// </summary>
        private Transform GetNearestImpactPoint(IDefensiveComponent defensiveComponent)
        {
            Transform result = defensiveComponent.gameObject.transform;

            int nbPoints = defensiveComponent.ImpactPoints.Count;
            if (nbPoints > 0)
            {
                if (nbPoints == 1)
                {
                    result = defensiveComponent.ImpactPoints[0];
                }
                else
                {
                    //on cherche le point d'impact le plus proche
                    float minDist = float.MaxValue;
                    for (int i = 0; i < defensiveComponent.ImpactPoints.Count; i++)
                    {
                        Transform tempTransform = defensiveComponent.ImpactPoints[i];
                        float tempDist = Vector3.Distance(transform.position, tempTransform.position);
                        if (tempDist < minDist)
                        {
                            result = tempTransform;
                            minDist = tempDist;
                        }
                    }
                }
            }

            return result;
        }

        private void OnMovementEnded(object sender, EventArgs e)
        {
            // Unsubscribes first because PrepareNextAttack subscribes again for each hop; without
            // this, every hop would add another handler.
            movementComponent.OnMovementEnded -= OnMovementEnded;
            offensiveComponent.Emit();
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            // Emission is stopped and the target cleared before the next one is chosen.
            offensiveComponent.Stop();
            offensiveComponent.Target = null;

            ProcessAttack(e);
            PrepareNextAttack();
        }

        private void ProcessAttack(OnEmissionReceivedEventArgs e)
        {
            // A null MainReceiver skips the stun and the recording, but the hop still counts in
            // PrepareNextAttack.
            if (e.MainReceiver != null)
            {
                Stun(e.MainReceiver);

                if (isFirstHit)
                {
                    isFirstHit = false;
                    electricTrail.enabled = true;
                    electricParticle.Play();
                }

                if (effectComponent != null)
                {
                    effectComponent.AddOrUpdateEffect(VisualEffectActions.OnDamageToGive, ProjectileVO.OnDamageEffectId, true, e.MainReceiver.gameObject.transform, false);
                }
                // Recorded so the next nearest-enemy search skips this receiver.
                attackedEnemiesList.Add(e.MainReceiver as IDefensiveComponent);
            }
        }

        private void PrepareNextAttack()
        {
            // With nbTravel 3 the chain hits at most three enemies: the counter goes to 2 and then
            // 1 with new targets, and on 0 the projectile recycles.
            nbElementToAttack--;
            if (nbElementToAttack > 0)
            {
                enemy = pathfindingController.GetNearestEnemy(isAttacker, gameObject.transform.position, attackedEnemiesList);
                if (enemy != null)
                {

                    // Faces the next enemy before the range check, so the rotation changes even
                    // when the chain then ends.
                    gameObject.transform.LookAt(enemy.gameObject.transform);
                    float dist = Vector3.Distance(gameObject.transform.position, enemy.gameObject.transform.position);
                    if (dist <= maxDistance)
                    {
                        offensiveComponent.Target = enemy;

                        movementComponent.OnMovementEnded += OnMovementEnded;
                        movementComponent.Target = new MovementTarget(GetNearestImpactPoint(enemy));
                        movementComponent.Move();
                    }
                    else
                    {
                        Recycle();
                    }
                }
                else
                {
                    Recycle();
                }
            }
            else
            {
                Recycle();
            }
        }

        private void Stun(IReceiverComponent receiver)
        {
            // Reuses a stun component already on the receiver, so repeated hits only call Alter
            // again instead of adding duplicates. Only a newly added component is initialised,
            // using this projectile's stun duration and effect.
            StuntSkillComponent stuntComp = receiver.gameObject.GetComponent<StuntSkillComponent>();
            if (stuntComp == null)
            {
                stuntComp = receiver.gameObject.AddComponent<StuntSkillComponent>();
                stuntComp.Target = receiver.gameObject;
                AlterVO sniperStunAlter = gameDataModel.Alters.Find(a => a.Id == 0);
                stuntComp.Init(stunDuration, stunEffectId, sniperStunAlter, floatingTextSignal);
            }
            stuntComp.Alter();
        }

        private void Recycle()
        {
            // Clears the chain state and releases both components so a reused projectile starts
            // fresh.
            attackedEnemiesList.Clear();
            if (offensiveComponent != null)
            {
                offensiveComponent.Stop();
                offensiveComponent.Target = null;
                offensiveComponent.OnEmissionReceived -= OffensiveComponent_OnEmissionReceived;
                offensiveComponent = null;
            }
            if (movementComponent != null)
            {
                movementComponent.Stop();
                movementComponent.Target = null;
                movementComponent = null;
            }
            enemy = null;
            arrow.SetActive(false);

            // Invoke finds Reset by its name, so the arrow hides at once while Reset runs five
            // seconds later.
            Invoke("Reset", 5f);
        }


        public override void Reset()
        {
            base.Reset();
        }

        private void OnDestroy()
        {
            // Unhooks the handlers if the object is destroyed in flight, so the components stop
            // calling into this projectile.
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmissionReceived -= OffensiveComponent_OnEmissionReceived;
                offensiveComponent = null;
            }
            if (movementComponent != null)
            {
                movementComponent.OnMovementEnded -= OnMovementEnded;
                movementComponent = null;
            }
        }
    }
}
