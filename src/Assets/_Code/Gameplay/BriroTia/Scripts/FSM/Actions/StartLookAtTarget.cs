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
    public class StartLookAtTarget : FSMActionData
    {

        /// <summary>
        /// This is a constructor.
        /// </summary>
        public StartLookAtTarget()
            : base()
        {

        }

        /// <summary>
        /// The attack target's nearest impact point is used when one is set. Otherwise this falls
        /// back to the AI's current target.
        /// </summary>
        public override void Act(GameObject target)
        {
            // This is the concrete OffensiveComponent type, and it may be absent. A null component
            // takes the fallback branch.
            OffensiveComponent offensiveComponent = target.GetComponent<OffensiveComponent>();

            RotateComponent[] rotateComponents = target.GetComponentsInChildren<RotateComponent>();

            foreach (RotateComponent rotateComponent in rotateComponents)
            {
                if (offensiveComponent != null && offensiveComponent.Target != null)
                {
                    rotateComponent.LookAt(offensiveComponent.FindNearestImpactPoint(target.transform.position));

                }
                else
                {
                    BriroTiaAI ai = target.GetComponent<BriroTiaAI>();
                    if (ai.CurrentTarget == null)
                    {
                        // This return leaves the whole method, so no later rotate component turns
                        // either.
                        return;
                    }
                    rotateComponent.LookAt(ai.CurrentTarget.gameObject.transform);

                }
            }
        }
    }
}
