/*
 * Turns true once the movement component raises OnMovementCompleted during the current state.
 * OnEnterState clears the flag, fetches the movement component and subscribes, and OnExitState
 * unsubscribes. Decide never clears the flag, so after one completion it stays true until the
 * state is entered again.
 */
using System;
using Zendenor;
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsDestinationReached : FSMDecisionData
    {
        private bool isMovementCompleted = false;
        private IMovementComponent movementComponent;

        public IsDestinationReached() : base()
        {
            
        }

        public override void OnEnterState(GameObject target)
        {
            base.OnEnterState(target);
            isMovementCompleted = false;
            movementComponent = target.GetComponent<IMovementComponent>();
            movementComponent.OnMovementCompleted += MovementComponent_OnMovementCompleted;
        }

        private void MovementComponent_OnMovementCompleted(object sender, EventArgs e)
        {
            isMovementCompleted = true;
        }

        public override void OnExitState(GameObject target)
        {
            base.OnExitState(target);
            movementComponent.OnMovementCompleted -= MovementComponent_OnMovementCompleted;
        }

        public override bool Decide(GameObject target)
        {
            return isMovementCompleted;
        }
    }
}
