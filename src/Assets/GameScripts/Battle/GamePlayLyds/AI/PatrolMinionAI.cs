/*
 * Controls a wandering minion around a building. InitComponents stores the patrol configuration, a
 * random time inside the building, the shared list of points to reach and the building and radius
 * values. It also sets up the spawn effect and places the navmesh agent at the current position.
 * Wait and walk states are switched by sending events to the FSMMonoController, and
 * DesactivateMinion returns the object to the global resource pool. InitComponents must run before
 * the other methods because they use the components it caches.
 */
using System.Collections;
using System.Collections.Generic;
using Zendenor;
using Zendenor.Heimdall;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class PatrolMinionAI : BaseItemAI
    {
        [Inject]
        private GlobalResourcesManager globalResourcesManager;
        [Inject]
        private VisualEffectManager visualEffectManager;

        [SerializeField]
        private Transform effectAnchor;
        [SerializeField]
        private GameObject minionVisual;

        [SerializeField]
        private float speed;

        /// <summary>
        /// Redrawn on every InitComponents as a random value between the config's minimum and
        /// maximum time in the building.
        /// </summary>
        public float respawnTimer;
        public int nbPathToTravelBeforeDestroy;
        

        public MinionVO MinionVO { get; private set; }
        public Transform targetTo { get; private set; }
        public PatrolMinionConfigVO PatrolMinionConfigVO { get; private set; }
        public UnityNavmeshAgentMovementComponent UnityNavmeshAgentMovementComponent { get; private set; }
        public EffectComponent EffectComponent { get; private set; }
        public IList<Transform> TargetToReachList { get; set; } //List containing all the available position for the minion
        public bool IsWalkingAround { get; private set; }
        public bool IsReturningAtHome { get; private set; }
        public float BuildingSizeRadius { get; private set; }
        public float DistanceRadius { get; private set; }
        public bool doSpawnEffect { get; private set; }
        public bool IsCommandCenterMinion { get; private set; }

        private FSMMonoController fsmController;

        public void InitComponents(MinionVO minionVO, ref IList<Transform> targetToReachList, PatrolMinionConfigVO patrolMinionConfigVO, bool isWalkingAround = false, bool isReturningAtHome =false, float buildingSize = 0f, bool doSpawnEffect = true, bool commandCenterMinion = false)
        {
            if(targetTo == null)
            {
                // The target transform is created once and reused on later InitComponents calls;
                // it is placed under the minion's parent with local coordinates kept.
                targetTo = new GameObject().transform;
                if (gameObject.transform.parent != null)
                {
                    targetTo.SetParent(gameObject.transform.parent, false);
                }
            }
            PatrolMinionConfigVO = patrolMinionConfigVO;
            MinionVO = minionVO;
            respawnTimer = Random.Range(patrolMinionConfigVO.MinimumTimeMinionInBuilding, patrolMinionConfigVO.MaximumTimeMinionInBuilding);
            IsReturningAtHome = isReturningAtHome;
            IsWalkingAround = isWalkingAround;
            UnityNavmeshAgentMovementComponent = GetComponent<UnityNavmeshAgentMovementComponent>();
            TargetToReachList = targetToReachList;
            BuildingSizeRadius = buildingSize;
            DistanceRadius = patrolMinionConfigVO.DistanceRadiusFromBuilding;
            EffectComponent = GetComponent<EffectComponent>();
            this.doSpawnEffect = doSpawnEffect;
            IsCommandCenterMinion = commandCenterMinion;
            fsmController = GetComponent<FSMMonoController>();

            if (EffectComponent != null)
            {
                // One spawn-effect instance is pooled before the -1 check decides whether the
                // effect is registered.
                visualEffectManager.InstantiatePool(minionVO.OnSpawnEffectId, 1);

                if (minionVO.OnSpawnEffectId != -1)
                {
                    EffectComponent.AddOrUpdateEffect(VisualEffectActions.OnSpawn, minionVO.OnSpawnEffectId, playAtStart: false, effectAnchor, false);
                }
            }


            if (UnityNavmeshAgentMovementComponent != null)
            {
                UnityNavmeshAgentMovementComponent.Speed = this.speed;
                // Warp puts the agent onto the navmesh at the object's current position, so it
                // starts from where it was spawned.
                UnityNavmeshAgentMovementComponent.Warp(gameObject.transform.position);
            }
        }

        public void DesactivateMinion()
        {
            // Hands the object back to the global resource manager under the minion's
            // PatrolMinionId.
            globalResourcesManager.DespawnResource(gameObject, MinionVO.PatrolMinionId);
        }

        public void GoToWaitState()
        {
            // The state enum is cast to uint because the FSM takes events as uint; fsmController
            // is only set by InitComponents.
            fsmController.SendEvent((uint)WalkerState.Wait);
        }

        public void ExitFromWaitState()
        {
            fsmController.SendEvent((uint)WalkerState.Walk);
        }

        public override void InitAI()
        {
            
        }

        public override void StartAI()
        {
            
        }
    }
}
