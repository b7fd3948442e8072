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
    public class StopMovement : FSMActionData
    {
        /// <summary>
        /// This is a constructor.
        /// </summary>
        public StopMovement()
            : base()
        {

        }

        public override void Act(GameObject target)
        {
            // Looked up on every call, not cached. The log is written before Stop.
            IMovementComponent movementComponent = target.GetComponent<BaseMovementComponent>();

            FSM.Log(target.name + " : stop movement.");

            // Stops through the interface held for the concrete BaseMovementComponent.
            movementComponent.Stop();
        }
    }
}
