/*
 * Picks a target for an attacking unit. It gathers every main, tower and wall building, defensive
 * minion and defensive hero that is active, has health left and passes the unit's offensive tag
 * filter. Pathfinding then picks the closest one within the unit's first detection range. The
 * result becomes the AI's current target and the navmesh movement destination. If no candidate
 * remains or none is reachable, the target is set to null and movement is not changed.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zendenor;
	using Zendenor.GamePlay.Components.Detection;
	using Zendenor.Heimdall;
	using UnityEngine;
    using UnityEngine.SceneManagement;
    using Zenject;

	public class FindClosestTarget : FSMActionData
	{
		private BriroTiaAI ai;

		private float range;

		private IOffensiveComponent offensiveComponent;

		override public void Act(GameObject target)
		{
			// The AI, offensive component and range are cached from the first object passed in,
			// and later calls reuse them even for another object.
			if (ai == null)
			{
				ai = target.GetComponent<BriroTiaAI>();
				offensiveComponent = ai.GetComponent<IOffensiveComponent>();
				range = target.GetComponent<IDetectorComponent>().GetDetectionRange(0).max;
			}

            float foundedRangePath;

            var alldefenders = new List<GameObject>();

			// The types are combined as flags, so one call returns buildings of all three kinds.
			var buildings = BattleMediator.Instance.CurrentMap.GetBuildingsByType(AttackTargetType.Main | AttackTargetType.Tower | AttackTargetType.Wall);
			var minions = BattleMediator.Instance.MinionsController.DefensiveMinions;
			var heroes = BattleMediator.Instance.DefensiveHeroController.DefensiveHeroes;

			foreach (BuildingAI building in buildings)
			{
                IDefensiveComponent defensiveComponent = building.GetCachedItemComponent<IDefensiveComponent>();
				if ((defensiveComponent != null && defensiveComponent.IsActive)
					&& defensiveComponent.Amount > 0
                    && offensiveComponent.TagFilter.HasTag(defensiveComponent.TagList.Tags))
				{
					alldefenders.Add(building.gameObject);
				}
			}

			foreach (MinionAI minion in minions)
			{
                IDefensiveComponent defensiveComponent = minion.GetCachedItemComponent<IDefensiveComponent>();
                if ((defensiveComponent != null && defensiveComponent.IsActive)
				    && defensiveComponent.Amount > 0
					&& offensiveComponent.TagFilter.HasTag(defensiveComponent.TagList.Tags))
				{
					alldefenders.Add(minion.gameObject);
				}
			}

			foreach (UnitAI hero in heroes)
			{
                IDefensiveComponent defensiveComponent = hero.GetCachedItemComponent<IDefensiveComponent>();
                if ((defensiveComponent != null && defensiveComponent.IsActive) 
					&& defensiveComponent.Amount > 0
					&& offensiveComponent.TagFilter.HasTag(defensiveComponent.TagList.Tags))
				{
					alldefenders.Add(hero.gameObject);
				}
			}

			if (alldefenders.Count == 0)
			{
				FSM.Log(target.name + "all targets destroyed",  FSMLogEntry.LogEntryType.Custom);
				ai.SetCurrentTarget(null);
				return;
			}

			Vector3 closestPathPoint;
            var detected = BattleMediator.Instance.PathfindingController.FindPathToClosestEnemy(alldefenders, ai, range,
			                                                                               out foundedRangePath,out closestPathPoint);  
			if (detected == null)
			{
				FSM.Log(target.name + "No target found.",  FSMLogEntry.LogEntryType.Custom);
				ai.SetCurrentTarget(null);
				return;
			}
			FSM.Log(target.name + " found closest target : " + detected.gameObject.name,  FSMLogEntry.LogEntryType.Custom);

			ai.SetCurrentTarget(detected);

         var movement = ai.GetComponent<UnityNavmeshAgentMovementComponent>();

			// The unit heads for the path point returned by pathfinding, not for the target's own
			// position.
			movement.Target = new MovementTarget(closestPathPoint); 
			movement.IsDestinationSet = true;
           
            RagnaDefensiveComponent mainBuiling = BattleMediator.Instance.MainBuilding.GetComponent<RagnaDefensiveComponent>();
            if (detected != null && detected.gameObject == mainBuiling.gameObject)
            {
                // The main building is approached at one of its walk-to points; the int overload
                // of Random.Range excludes the upper bound, so with three points index 0, 1 or 2
                // is chosen.
                movement.Target = new MovementTarget(mainBuiling.WalkToPoints[Random.Range(0, mainBuiling.WalkToPoints.Count)]);
            }
		}
	}
}
