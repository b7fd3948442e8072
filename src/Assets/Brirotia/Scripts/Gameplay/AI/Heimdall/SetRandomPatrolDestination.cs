/*
 * Chooses a patrol destination: units walking around pick a point around the first target, and
 * others move between target points, avoiding the previous choice where possible.
 */
namespace BriroTia
{
	using Zendenor;
	using Zendenor.GamePlay.Components.Detection;
	using Zendenor.Heimdall;
	using UnityEngine;

    public class SetRandomPatrolDestination : FSMActionData
    {
        private int currentRandom;
        private int lastRandom = -1;
        private const int MAX_TRY = 10;

        public override void Act(GameObject target)
        {
            PatrolMinionAI ai = target.GetComponent<PatrolMinionAI>();
            IMovementComponent movement = target.GetComponent<IMovementComponent>();

            if (ai.IsWalkingAround)
            {
                Vector3 targetPosition = ai.TargetToReachList[0].position;
                Vector3 finalTargetPosition;
                Vector2 insideUnitCircle = Random.insideUnitCircle;

                // Each axis offset is the unit-circle sample times DistanceRadius, pushed outward
                // by BuildingSizeRadius in the sample's sign. Sample (0.5, -0.2) with radius 4 and
                // size 2 gives x +4 and z -2.8, so each offset is at least BuildingSizeRadius in
                // size.
                finalTargetPosition = new Vector3(targetPosition.x + (insideUnitCircle.x * ai.DistanceRadius +
                                    (insideUnitCircle.x >= 0 ? ai.BuildingSizeRadius : -ai.BuildingSizeRadius)),
                                    targetPosition.y,
                                    targetPosition.z + (insideUnitCircle.y * ai.DistanceRadius +
                                    (insideUnitCircle.y >= 0 ? ai.BuildingSizeRadius : -ai.BuildingSizeRadius)));

                movement.Target = new MovementTarget(finalTargetPosition);
            }
            else
            {
                // Draws up to ten times until the index differs from the last one. The first call
                // keeps index 0 because lastRandom starts at -1, and with a single target the same
                // index is reused.
                for (int i = 0; i < MAX_TRY; i++)
                {
                    if (currentRandom == lastRandom)
                    {
                        currentRandom = Random.Range(0, ai.TargetToReachList.Count);
                    }
                    else
                    {
                        break;
                    }
                }

                lastRandom = currentRandom;

                movement.Target = new MovementTarget(ai.TargetToReachList[currentRandom].transform.position);
            }
        }
    }
}
