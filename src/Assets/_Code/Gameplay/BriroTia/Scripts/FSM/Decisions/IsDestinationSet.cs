/*
 * Fetches the navmesh agent movement component once and returns whether its IsDestinationSet flag
 * equals isSet, so isSet false makes the decision true when no destination is set.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsDestinationSet : FSMDecisionData
    {
        private UnityNavmeshAgentMovementComponent unityNavmeshAgentMovementComponent;
        [SerializeField]
        private bool isSet = true;

        public IsDestinationSet() : base()
        {

        }

        public override bool Decide(GameObject target)
        {
            if (unityNavmeshAgentMovementComponent == null)
            {
                unityNavmeshAgentMovementComponent = target.GetComponent<UnityNavmeshAgentMovementComponent>();
            }

            bool result = unityNavmeshAgentMovementComponent.IsDestinationSet == isSet;

            return result;
        }
    }
}
