/*
 * Tracks whether the AI's current target sits inside one detector range. While the state is
 * active, it listens to the detector's enter and exit events. Decide fetches the target's
 * detectable again whenever the AI's current target object changes and seeds the flag with a
 * direct InRange query; after that, the events keep it current. OnExitState unsubscribes and
 * clears the cached detectable, so the next entry queries again.
 */
using UnityEngine;
using Zendenor;
using Zendenor.Heimdall;
using Zendenor.GamePlay.Components.Detection;

namespace BriroTia
{
    public class IsCurrentTargetInRange : FSMDecisionData
    {
        [SerializeField]
        private int rangeId;
        private BriroTiaAI ai;
        private IDetectorComponent detectorComponent;
        private IDetectableComponent currentTargetDetectable;
        private bool isInRange;

        public IsCurrentTargetInRange() : base()
        {

        }

        public override void OnEnterState(GameObject target)
        {
            base.OnEnterState(target);
            if (ai == null)
            {
                ai = target.GetComponent<BriroTiaAI>();
            }
            if (detectorComponent == null)
            {
                detectorComponent = target.GetComponent<IDetectorComponent>();
            }
            detectorComponent.OnDetectionRangeExit += DetectorComponent_OnDetectionRangeExit;
            detectorComponent.OnDetectionRangeEnter += DetectorComponent_OnDetectionRangeEnter;
        }

        private void DetectorComponent_OnDetectionRangeEnter(object sender, DetectorComponentEventArgs e)
        {
            // Events for other ranges or other detectables are ignored, so only this range and
            // this target can change the flag.
            if (e.DetectorRangeId == rangeId && e.DetectableComponent == currentTargetDetectable)
            {
                isInRange = true;
            }
        }

        private void DetectorComponent_OnDetectionRangeExit(object sender, DetectorComponentEventArgs e)
        {
            if (e.DetectorRangeId == rangeId && e.DetectableComponent == currentTargetDetectable)
            {
                isInRange = false;
            }
        }

        public override void OnExitState(GameObject target)
        {
            base.OnExitState(target);
            currentTargetDetectable = null;
            detectorComponent.OnDetectionRangeExit -= DetectorComponent_OnDetectionRangeExit;
            detectorComponent.OnDetectionRangeEnter -= DetectorComponent_OnDetectionRangeEnter;
        }

        public override bool Decide(GameObject target)
        {
            // Having no current target counts as being out of range.
            if (ai.CurrentTarget == null)
            {
                return false;
            }

            // Example: if the AI switches from target A to B, the object comparison fails. B's
            // detectable is then fetched and isInRange is recomputed from the live range list
            // instead of keeping A's value.
            if (currentTargetDetectable == null || currentTargetDetectable.gameObject != ai.CurrentTarget.gameObject)
            {
                currentTargetDetectable = ai.CurrentTarget.gameObject.GetComponent<IDetectableComponent>();
                isInRange = detectorComponent.InRange(rangeId, true).Contains(currentTargetDetectable);
            }

            return isInRange;
        }
    }
}
