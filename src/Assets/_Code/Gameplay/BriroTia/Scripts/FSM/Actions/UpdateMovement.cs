using System;
using UnityEngine;
using Zendenor;
using Zendenor.Heimdall;

namespace BriroTia
{
    /// <summary>
    /// This is a Heimdall Action, it inherits from FSMActionData.
    /// Heimdall action are used when you need to express an action
    /// for a targeted object through the properties menu. Usually they
    /// are described by combo like "Do this on this target" where
    /// "this" is the properties you will expose through SerializeFields
    /// calls.
    /// </summary>
    public class UpdateMovement : FSMActionData
    {
        private IMovementComponent movementComponent;
        private BriroTiaAI ai;
        /// <summary>
        /// This is a constructor.
        /// </summary>
        public UpdateMovement()
            : base()
        {

        }

        public override void Act(GameObject target)
        {
            if (movementComponent == null)
            {
                // Cached after the first call, as in StartMovement.
                movementComponent = target.GetComponent<BaseMovementComponent>();
            }

            if(ai == null)
            {
                ai = target.GetComponent<BriroTiaAI>();
            }
            
            // Called repeatedly, this only restarts movement after it has stopped. It never
            // re-issues Move while a move is running.
            if (!movementComponent.IsMoving)
            {
                movementComponent.Move();
            }
        }
    }
}
