using System;
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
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
    public class StartLookAtClosestEnemyInRange : FSMActionData
    {
        [SerializeField]
        private int rangeId;
        /// <summary>
        /// Looked up on the first Act and reused by later calls.
        /// </summary>
        private IDetectorComponent detectorComponent;

        /// <summary>
        /// This is a constructor.
        /// </summary>
        public StartLookAtClosestEnemyInRange()
            : base()
        {

        }

        public override void Act(GameObject target)
        {
            if (detectorComponent == null)
            {
                detectorComponent = target.GetComponent<IDetectorComponent>();
            }

            IList<IDetectableComponent> detectableComponents = detectorComponent.InRange(rangeId, true);

            // Stays null when the range is empty, which leads to the early return below.
            GameObject closestTargetObject = null;
            float minDistance = float.MaxValue;
            foreach (IDetectableComponent detectable in detectableComponents)
            {
                float distance = Vector3.Distance(detectable.gameObject.transform.position, target.transform.position);
                // Strict less-than, so on equal distances the earlier entry in the list wins.
                if (distance < minDistance)
                {
                    minDistance = distance;
                    closestTargetObject = detectable.gameObject;
                }
            }

            if (closestTargetObject == null)
            {
                return;
            }

            // Every RotateComponent on the target or its children turns toward the same closest
            // object.
            RotateComponent[] rotateComponents = target.GetComponentsInChildren<RotateComponent>();

            foreach(RotateComponent rotateComponent in rotateComponents)
            {
                rotateComponent.LookAt(closestTargetObject.transform);
            }
        }
    }
}
