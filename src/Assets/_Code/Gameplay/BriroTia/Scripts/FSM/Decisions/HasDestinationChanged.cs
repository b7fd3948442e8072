/*
 * Captures the movement component's Target on state entry and reports true whenever the live
 * Target compares unequal to it. Decide never refreshes the snapshot, so after a change the result
 * stays true until re-entry.
 */
using UnityEngine;
using Zendenor;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class HasDestinationChanged : FSMDecisionData
    {
        private IMovementComponent movementComponent;
        private MovementTarget destination;
        public HasDestinationChanged() : base()
        {

        }

        public override void OnEnterState(GameObject target)
        {
            base.OnEnterState(target);
            if (movementComponent == null)
            {
                movementComponent = target.GetComponent<IMovementComponent>();
            }
            destination = movementComponent.Target;
        }

        public override bool Decide(GameObject target)
        {
            return movementComponent.Target != destination;
        }
    }
}
