/*
 * Init collects world spawn points from the anchors and, if the building has a projectile id,
 * subscribes to its defensive component. On the first receipt it fires one spawn signal for each
 * unit of the building's AttackValue, cycling through the spawn points.
 */
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia
{
    /** A building that houses minions: in battle, when it is first attacked, they come out at its spawn points to defend it **/
    public class SpawnMinionOffensiveComponent : MonoBehaviour
    {
        [Inject] private GameDataModel gameDataModel;
        [Inject] private MapSignal.SpawnDefensiveUnitSignal spawnDefensiveUnitSignal;

        [SerializeField] private List<Transform> spawnAnchors = new List<Transform>();

        private BuildingAI building;

        public List<Vector3> SpawnPoints { get; private set; }

        public void Init(MapBehaviour map)
        {
            SpawnPoints = new List<Vector3>();
            foreach (Transform anchor in spawnAnchors)
            {
                SpawnPoints.Add(anchor.position);
            }
            // With no anchors, the building's own position becomes the single spawn point, so the
            // modulo below never divides by zero.
            if (SpawnPoints.Count == 0)
            {
                SpawnPoints.Add(transform.position);
            }
            building = GetComponent<BuildingAI>();
            IDefensiveComponent defensiveComponent = GetComponent<IDefensiveComponent>();
            // ProjectileId -1 means nothing to spawn, so no handler is attached.
            if (building != null && defensiveComponent != null && building.BuildingVO.BuildingTemplate.ProjectileId != -1)
            {
                defensiveComponent.OnReceived += Building_OnReceived;
            }
        }

        private void Building_OnReceived(object sender, ReceiverComponentEventArgs e)
        {
            (sender as IDefensiveComponent).OnReceived -= Building_OnReceived;
            // The building's ProjectileId looks up a projectile entry whose ValueObjectId is the
            // minion to spawn.
            int minionId = gameDataModel.ProjectileModel.Get(building.BuildingVO.BuildingTemplate.ProjectileId).ValueObjectId;
            // AttackValue is truncated to an int to give the count. For example, 5.7 with 2 spawn
            // points gives 5 minions at points 0, 1, 0, 1, 0.
            for (int i = 0; i < (int)building.BuildingVO.AttackValue; i++)
            {
                spawnDefensiveUnitSignal.Fire(minionId, building.BuildingVO.Level, SpawnPoints[i % SpawnPoints.Count], false);
            }
        }
    }
}
