/*
 * Picks an attack target for the object the FSM runs on and starts its attack. It asks the
 * detector for everything in the configured range and does nothing when the list is empty.
 * Otherwise it scans the list once, tracking both the nearest detectable and the nearest one
 * carrying the priority tag, and prefers the tagged one. It then sets that object's receiver as
 * the offensive component's target, records its defensive component on the AI and emits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zendenor.GamePlay.Components;
using Zendenor.GamePlay.Components.Detection;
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
    public class StartAttackWithPriority : FSMActionData
    {
        /// <summary>
        /// Selects which of the detector's ranges is queried; it is passed straight to InRange.
        /// </summary>
        [SerializeField]
        private int rangeId;
        private BriroTiaAI ai;
        [SerializeField]
        private InternalTag priorityTag = InternalTag.TAG6;
        private bool doPriorityTag = false;
        /// <summary>
        /// This is a constructor.
        /// </summary>
        public StartAttackWithPriority()
            : base()
        {

        }

        public override void Act(GameObject target)
        {
            IDetectorComponent detectorComponent = target.GetComponent<IDetectorComponent>();
            IList<IDetectableComponent> detectableComponents = detectorComponent.InRange(rangeId, true);

            if (detectableComponents.Count > 0)
            {
                IOffensiveComponent offensiveComponent = target.GetComponent<IOffensiveComponent>();
                if (ai == null)
                {
                    ai = target.GetComponent<BriroTiaAI>();
                }
                // The target is cleared before the search, and both branches below assign it
                // again.
                offensiveComponent.Target = null;
                doPriorityTag = priorityTag != InternalTag.None;

                float minDistance = float.MaxValue;
                float minDistancePriority = float.MaxValue;
                // Seeding with the first entry keeps closestTarget non-null before any distance is
                // compared.
                IDetectableComponent closestTarget = detectableComponents[0];
                IDetectableComponent priorityTagTarget = null;
                Vector3 position = target.transform.position;
                foreach (IDetectableComponent detectable in detectableComponents)
                {
                    float distance = Vector3.Distance(detectable.gameObject.transform.position, position);

                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestTarget = detectable;
                    }

                    // Example: an untagged detectable at distance 3 and a tagged one at 8 leave
                    // closestTarget at 3 and priorityTagTarget at 8, and the tagged one is
                    // attacked despite being farther.
                    if (doPriorityTag &&
                        detectable.TagList.HasTag(priorityTag) &&
                        distance < minDistancePriority)
                    {
                        minDistancePriority = distance;
                        priorityTagTarget = detectable;
                    }
                    
                }

                if (priorityTagTarget != null)
                {
                    offensiveComponent.Target = priorityTagTarget.gameObject.GetComponent<IReceiverComponent>();
                }
                else
                {
                    offensiveComponent.Target = closestTarget.gameObject.GetComponent<IReceiverComponent>();
                }
                // The value is read back from the offensive component, so the AI records the
                // defensive component of the same object that was just chosen.
                ai.SetCurrentTarget(offensiveComponent.Target.gameObject.GetComponent<IDefensiveComponent>());
                offensiveComponent.Emit();

            }
        }
    }
}
