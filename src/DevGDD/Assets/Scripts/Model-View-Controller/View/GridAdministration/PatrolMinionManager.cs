/*
 * Spawns pooled patrol minions, either for a building or at a caller-supplied set of target
 * transforms. Minions spawned for a building are recorded under its SlotVO, and the slot's remove,
 * move and stop-moving events are wired to handlers that use those records. On removal the slot's
 * minions are despawned; on moving and stopping they enter and leave their wait state. Minions
 * spawned at targets are not recorded and can instead be chained onto a caller's deactivation
 * action. InitInject must run before any spawn, because it creates the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class PatrolMinionManager
    {
        /// <summary>
        /// Uniform scale applied only to minions spawned by SpawnPatrollingMinionWithTargets.
        /// </summary>
        private const float MOTHERSHIP_MINION_SIZE = 0.7f;

        [Inject]
        private DiContainer container;
        [Inject]
        private GlobalResourcesManager globalResourcesManager;
        [Inject]
        private MothershipModel mothershipModel;
        [Inject]
        private GameDataModel gameDataModel;
        [Inject]
        private MapView mapView;

        /// <summary>
        /// Maps each slot to its spawned minions; because entries are added with Add, spawning
        /// twice for the same SlotVO before its removal throws ArgumentException.
        /// </summary>
        private Dictionary<SlotVO, IList<PatrolMinionAI>> dictionaryUnitToDestroy;

        [Inject]
        private void InitInject()
        {
            // Zenject calls this [Inject] method after field injection, so the dictionary exists
            // before any spawn call.
            this.dictionaryUnitToDestroy = new Dictionary<SlotVO, IList<PatrolMinionAI>>();
        }

        public void SpawnPatrollingMinionsByBuilding(BuildingSlot buildingSlot, Transform root = null)
        {
            // Continues if the type has the Spawning flag or the MainBuilding flag, alone or
            // combined with other flags.
            if ((buildingSlot.BuildingVO.Type & (BuildingType.Spawning | BuildingType.MainBuilding)) == 0)
            {
                return;
            }

            // This is an equality test, so only a type that is exactly MainBuilding uses
            // OffensiveMinionsPerWave; Spawning combined with MainBuilding takes
            // NbMinionByBuilding.
            var nbMinionToSpawn = buildingSlot.BuildingVO.Type == BuildingType.MainBuilding ? gameDataModel.GameConfigs.OffensiveMinionsPerWave : gameDataModel.GameConfigs.PatrolMinionConfigVO.NbMinionByBuilding;
            // The entry is created even if no minion ends up spawned, for example when the
            // template has no projectile.
            dictionaryUnitToDestroy.Add(buildingSlot.SlotVO, new List<PatrolMinionAI>());
            for (int i = 0; i < nbMinionToSpawn; i++)
            {
                // This lookup and Init run on every iteration, so Init runs once per minion count,
                // even when the projectile check then skips the iteration.
                var spawnHeroOffensiveComponent = buildingSlot.Building.GetComponent<SpawnHeroOffensiveComponent>();
                if (spawnHeroOffensiveComponent != null)
                    spawnHeroOffensiveComponent.Init(buildingSlot, container, globalResourcesManager);
                
                if(buildingSlot.BuildingVO.BuildingTemplate.Projectile == null)
                {
                    continue;
                }

                IList<Transform> destinationTransforms = new List<Transform>();
                // If no mothership structure has the UpgradeTroops perk, -1 is passed to
                // MinionModel.Get.
                int minionId = -1;
                if (buildingSlot.BuildingVO.Type == BuildingType.MainBuilding)
                {
                    var mothershipStructureTemplateVOs = this.mothershipModel.GetStructures();
                    foreach (var structureVO in mothershipStructureTemplateVOs)
                    {
                        if (structureVO.PerkType == PerkType.UpgradeTroops)
                        {
                            minionId = structureVO.PerkValue;
                            break;
                        }
                    }
                }
                else
                {
                    minionId = buildingSlot.BuildingVO.BuildingTemplate.Projectile.ValueObjectId;
                }
                var minionVO = this.gameDataModel.MinionModel.Get(minionId);
                
                // The building's own transform is the only patrol destination given to the minion.
                destinationTransforms.Add(buildingSlot.transform);

                // Preloads one object into the pool for this resource before taking one from it.
                this.globalResourcesManager.PreloadPoolByResourceId(minionVO.PatrolMinionId, 1, this.container);
                var miniongameObject = this.globalResourcesManager.GetPooledGameObjectByResourceId(minionVO.PatrolMinionId, this.container);
                // worldPositionStays is false, and a null root puts the minion at the scene root.
                miniongameObject.transform.SetParent(root, false);

                var spawnMinionOffensiveComponent = buildingSlot.GetComponentInChildren<SpawnMinionOffensiveComponent>();
                var spawnPositionComponent = buildingSlot.GetComponentInChildren<SpawnPositionComponent>();
                // Spawn position order: the first offensive spawn point, then the next
                // SpawnPositionComponent position, else the building's position. An offensive
                // component with no points leaves the pooled position as it is.
                if (spawnMinionOffensiveComponent != null)
                {
                    spawnMinionOffensiveComponent.Init(mapView.CurrentMap);
                    if (spawnMinionOffensiveComponent.SpawnPoints.Count > 0)
                        miniongameObject.transform.position = spawnMinionOffensiveComponent.SpawnPoints[0];
                }
                else if (spawnPositionComponent != null)
                {
                    miniongameObject.transform.position = spawnPositionComponent.GetNextSpawnPosition().position;
                }
                else
                {
                    miniongameObject.transform.position = destinationTransforms[0].position;
                }

                var patrolMinionAI = miniongameObject.GetComponent<PatrolMinionAI>();
                if (patrolMinionAI != null)
                {
                    // Both flags are true only when there is no SpawnPositionComponent; in that
                    // case the spawn position list does not replace the target list.
                    patrolMinionAI.InitComponents(minionVO, ref destinationTransforms, gameDataModel.GameConfigs.PatrolMinionConfigVO
                        , spawnPositionComponent == null, spawnPositionComponent == null, buildingSlot.BuildingVO.BuildingTemplate.Size, true);
                    if(spawnPositionComponent != null)
                    {
                        patrolMinionAI.TargetToReachList = spawnPositionComponent.GetAllSpawnPosition();
                    }
                    // These subscriptions are added once for each minion with a PatrolMinionAI, so
                    // a slot with three minions has each handler subscribed three times.
                    buildingSlot.OnRemoveSlot += DesactivateMinion;
                    buildingSlot.OnMovingSlot += GoToWaitState;
                    buildingSlot.OnStopMovingSlot += ExitFromWaitState;
                    dictionaryUnitToDestroy[buildingSlot.SlotVO].Add(patrolMinionAI);
                }
            }
        }

        private void DesactivateMinion(SlotVO slotVO)
        {
            // After the entry is removed, later calls skip despawning and only unsubscribe.
            if(dictionaryUnitToDestroy.TryGetValue(slotVO, out var ls))
            {
                foreach (var element in ls)
                {
                    this.globalResourcesManager.DespawnResource(element.gameObject, element.MinionVO.PatrolMinionId);
                }
                this.dictionaryUnitToDestroy.Remove(slotVO);
            }
            // Unsubscribes from the slot that mapView returns for this SlotVO.
            var slotViewFromSO = mapView.GetSlot(slotVO);
            slotViewFromSO.OnRemoveSlot -= DesactivateMinion;
            slotViewFromSO.OnMovingSlot -= GoToWaitState;
            slotViewFromSO.OnStopMovingSlot -= ExitFromWaitState;
        }

        private void GoToWaitState(SlotVO slotVO)
        {
            if (dictionaryUnitToDestroy.TryGetValue(slotVO, out var ls))
            {
                foreach (var element in ls)
                {
                    element.GoToWaitState();
                }
            }
        }

        private void ExitFromWaitState(SlotVO slotVO)
        {
            if (dictionaryUnitToDestroy.TryGetValue(slotVO, out var ls))
            {
                foreach (var element in ls)
                {
                    element.ExitFromWaitState();
                }
            }
        }

        /// <summary>
        /// The ref on OnDestroyFuntion lets += change the caller's delegate; no pool preload
        /// happens here, unlike the building path.
        /// </summary>
        public void SpawnPatrollingMinionWithTargets(ref IList<Transform> targetsTransformList, int  minionVOId, int nbMinionToSpawn
            , ref Action OnDestroyFuntion, Transform root = null, bool doSpawnEffect = true)
        {
            for (int i = 0; i < nbMinionToSpawn; i++)
            {
                var minionVO = this.gameDataModel.MinionModel.Get(minionVOId);

                var miniongameObject = this.globalResourcesManager.GetPooledGameObjectByResourceId(minionVO.PatrolMinionId, this.container);
                miniongameObject.transform.SetParent(root, false);
                // Range with int bounds excludes the maximum, so the index is between 0 and
                // Count-1; an empty list throws when indexed.
                miniongameObject.transform.position = targetsTransformList[UnityEngine.Random.Range(0, targetsTransformList.Count)].position;
                var patrolMinionAI = miniongameObject.GetComponent<PatrolMinionAI>();

                patrolMinionAI.transform.localScale = Vector3.one * MOTHERSHIP_MINION_SIZE;

                if (patrolMinionAI != null)
                {
                    // Chains only onto an action that already has a handler, since a null action
                    // is skipped.
                    if (OnDestroyFuntion != null)
                    {
                        OnDestroyFuntion += patrolMinionAI.DesactivateMinion;
                    }
                    // No building size, no spawn-position flags, and the spawn effect is left to
                    // the caller.
                    patrolMinionAI.InitComponents(minionVO, ref targetsTransformList, gameDataModel.GameConfigs.PatrolMinionConfigVO, false, false, 0, doSpawnEffect);
                }
            }
        }
    }
}
