using System;
using Zendenor;
using UnityEngine;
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
    public class StartLookAtTargetOnFollow : FSMActionData
    {

        /// <summary>
        /// This is a constructor.
        /// </summary>
        public StartLookAtTargetOnFollow()
            : base()
        {

        }

        /// <summary>
        /// Turns look-at on for every FollowMovementComponent under the AI object.
        /// StopLookAtTargetOnFollow passes false to undo it.
        /// </summary>
        public override void Act(GameObject target)
        {
            // The search starts from the BriroTiaAI component, so the target must carry one.
            BriroTiaAI ai = target.GetComponent<BriroTiaAI>();

            FollowMovementComponent[] followMovementComponents = ai.GetComponentsInChildren<FollowMovementComponent>();

            foreach (FollowMovementComponent followMoveComponent in followMovementComponents)
            {
                followMoveComponent.UpdateLookAt(true);
            }
        }
    }
}
