/*
 * Answers target queries in two ways: through direct calls, and through the FindNearestUnit
 * signal, which it answers by firing SendNearestUnit. Initialize subscribes to the signal and
 * OnDestroy unsubscribes. SetCurrentMap must be called before queries that involve buildings. The
 * map is the only state the queries share; the unit controllers supply the minion and hero lists
 * fresh on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia
{
    /** Finds the targets of the battle's units and the points of their paths from which a target is in range. Units walk straight to their destination, so a path is the line from the unit to its target. **/
    public class PathfindingController : IInitializable
    {
        [Inject] private MinionsController minionsController;
        [Inject] private HeroesController heroesController;
        [Inject] private DefensiveHeroController defensiveHeroController;
        [Inject] private MapSignal.FindNearestUnitSignal findNearestUnitSignal;
        [Inject] private MapSignal.SendNearestUnitSignal sendNearestUnitSignal;

        /// <summary>
        /// While this is null, attackers get no building candidates and the signal is answered with
        /// null.
        /// </summary>
        private MapBehaviour currentMap;

        public void Initialize()
        {
            findNearestUnitSignal += OnFindNearestUnit;
        }

        public void OnDestroy()
        {
            findNearestUnitSignal -= OnFindNearestUnit;
            // Dropping the map here makes later building queries return nothing instead of using a
            // finished battle's map.
            currentMap = null;
        }

        public void SetCurrentMap(MapBehaviour map)
        {
            currentMap = map;
        }

        /** The defender whose in-range point is the nearest on the unit's path, with that point and the length of the path to it. **/
        public IDefensiveComponent FindPathToClosestEnemy(List<GameObject> defenders, BriroTiaAI ai, float range, out float foundedRangePath, out Vector3 closestPathPoint)
        {
            IDefensiveComponent closest = null;
            // With an empty defenders list the method returns null, a length of float.MaxValue and
            // the unit's own position.
            foundedRangePath = float.MaxValue;
            closestPathPoint = ai.transform.position;
            foreach (GameObject defender in defenders)
            {
                Vector3 point = PointInRange(ai.transform.position, defender.transform.position, range);
                // The length is measured to the in-range point, not to the defender. A unit
                // already in range gets 0 and picks that defender first. Example: a unit 10 away
                // with range 4 gets a length of 6.4.
                float length = Vector3.Distance(ai.transform.position, point);
                if (length < foundedRangePath)
                {
                    foundedRangePath = length;
                    closestPathPoint = point;
                    // The result is null if the chosen defender has no IDefensiveComponent.
                    closest = defender.GetComponent<IDefensiveComponent>();
                }
            }
            return closest;
        }

        /** Sends the unit to the nearest point of its path from which the target is in range. **/
        public static void CalculatePathToTarget(IDefensiveComponent target, UnitAI ai, float range)
        {
            // Requires the unit to carry a UnityNavmeshAgentMovementComponent.
            UnityNavmeshAgentMovementComponent movement = ai.GetComponent<UnityNavmeshAgentMovementComponent>();
            movement.Target = new MovementTarget(PointInRange(ai.transform.position, target.gameObject.transform.position, range));
        }

        /** The nearest living enemy of a unit of the attacking side (isAttacker) or of the defending side, leaving out the given ones. **/
        public IDefensiveComponent GetNearestEnemy(bool isAttacker, Vector3 position, IList<IDefensiveComponent> excluded)
        {
            List<Component> candidates = new List<Component>();
            // Attackers look at map buildings, defensive minions and defensive heroes. Defenders
            // look at offensive heroes and minions.
            if (isAttacker)
            {
                if (currentMap != null && currentMap.Buildings != null)
                {
                    candidates.AddRange(currentMap.Buildings.ConvertAll(b => (Component)b));
                }
                candidates.AddRange(minionsController.DefensiveMinions.ConvertAll(m => (Component)m));
                candidates.AddRange(defensiveHeroController.DefensiveHeroes.ConvertAll(h => (Component)h));
            }
            else
            {
                // Heroes are filtered to those active in the hierarchy here. Every other candidate
                // is filtered only by the checks in Nearest.
                candidates.AddRange(heroesController.Units.FindAll(h => h.gameObject.activeInHierarchy).ConvertAll(h => (Component)h));
                candidates.AddRange(minionsController.OffensiveMinions.ConvertAll(m => (Component)m));
            }
            return Nearest(candidates, position, excluded);
        }

        private void OnFindNearestUnit(Vector3 position, AttackTargetType types, IList<IDefensiveComponent> excluded)
        {
            List<BuildingAI> buildings = currentMap != null ? currentMap.GetBuildingsByType(types) : null;
            // If there is no map, or no building list for the requested types, the signal is still
            // fired, with null.
            sendNearestUnitSignal.Fire(buildings != null ? Nearest(buildings.ConvertAll(b => (Component)b), position, excluded) : null);
        }

        private static IDefensiveComponent Nearest(List<Component> candidates, Vector3 position, IList<IDefensiveComponent> excluded)
        {
            IDefensiveComponent nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (Component candidate in candidates)
            {
                // Unity's overloaded == also treats destroyed components as null, so they are
                // skipped too.
                if (candidate == null)
                {
                    continue;
                }
                IDefensiveComponent defensiveComponent = candidate.GetComponent<IDefensiveComponent>();
                // A candidate counts only if it has an active defensive component with an Amount
                // above 0 that is not in excluded. The excluded list must not be null.
                if (defensiveComponent == null || !defensiveComponent.IsActive || defensiveComponent.Amount <= 0 || excluded.Contains(defensiveComponent))
                {
                    continue;
                }
                float distance = Vector3.Distance(position, candidate.transform.position);
                // The strict comparison keeps the earlier candidate on a tie, so list order
                // decides between equal distances.
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = defensiveComponent;
                }
            }
            return nearest;
        }

        private static Vector3 PointInRange(Vector3 from, Vector3 target, float range)
        {
            Vector3 toUnit = from - target;
            // The height is dropped, so range is measured on the ground plane only.
            toUnit.y = 0;
            float distance = toUnit.magnitude;
            // A unit already within range stays where it is. This also avoids dividing by zero
            // when the unit stands on the target and the range is not negative.
            if (distance <= range)
            {
                return from;
            }
            // The point lies on the line to the unit at 90% of the range, so the unit stops inside
            // the range, not on its edge. Example: target at the origin, unit at (10, 5, 0) and
            // range 4 give (3.6, 0, 0).
            return target + toUnit * (range * 0.9f / distance);
        }
    }
}
