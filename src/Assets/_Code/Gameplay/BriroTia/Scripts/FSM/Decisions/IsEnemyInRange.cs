/*
 * Keeps a list of live detectables inside one detector range while its state is active and reports
 * whether that list is non-empty. OnEnterState seeds the list from a direct InRange query, then
 * the range's enter and exit events add or remove entries. Each Decide prunes entries whose object
 * is gone or inactive, or whose defensive component is missing or has an Amount of zero or below,
 * so entries that die or deactivate after being added stop counting.
 */
using System;
using System.Collections.Generic;
using Zendenor;
using UnityEngine;
using Zendenor.GamePlay.Components.Detection;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsEnemyInRange : FSMDecisionData
    {
        [SerializeField]
        private int rangeId;
        private IDetectorComponent detectorComponent;
        private BriroTiaAI ai;
        private List<IDetectableComponent> enemyInRange;

        public IsEnemyInRange() : base()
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
            detectorComponent.OnDetectionRangeEnter += DetectorComponent_OnDetectionRangeEnter;
            detectorComponent.OnDetectionRangeExit += DetectorComponent_OnDetectionRangeExit;
            // The query result is copied into a new list, so pruning and event updates change only
            // this decision's own list.
            enemyInRange = new List<IDetectableComponent>(detectorComponent.InRange(rangeId, true));
            // This uses the same filter as Decide, so targets that are already dead or inactive
            // never enter the initial list.
            enemyInRange.RemoveAll(e =>
            {
                if (e.gameObject == null || e.IsActive == false)
                {
                    return true;
                }

                IDefensiveComponent defensiveComponent = e.gameObject.GetComponent<IDefensiveComponent>();

                if (defensiveComponent == null || defensiveComponent.Amount <= 0)
                {
                    return true;
                }

                return false;
            });
        }

        private void DetectorComponent_OnDetectionRangeExit(object sender, DetectorComponentEventArgs e)
        {
            if (e.DetectorRangeId == rangeId)
            {
                // Remove has no effect when the detectable was never added, for example one
                // dropped earlier as dead.
                enemyInRange.Remove(e.DetectableComponent);
            }
        }

        private void DetectorComponent_OnDetectionRangeEnter(object sender, DetectorComponentEventArgs e)
        {
            // The Contains check keeps duplicates out, and inactive detectables are skipped when
            // they enter.
            if (e.DetectorRangeId == rangeId && !enemyInRange.Contains(e.DetectableComponent) && e.DetectableComponent.IsActive)
            {
                enemyInRange.Add(e.DetectableComponent);
            }
        }

        /// <summary>
        /// This only unsubscribes; the list is rebuilt from scratch on the next entry.
        /// </summary>
        public override void OnExitState(GameObject target)
        {
            base.OnExitState(target);
            detectorComponent.OnDetectionRangeEnter -= DetectorComponent_OnDetectionRangeEnter;
            detectorComponent.OnDetectionRangeExit -= DetectorComponent_OnDetectionRangeExit;
        }

        public override bool Decide(GameObject target)
        {
            // Example: with three entries where one has an Amount of 0 and another is inactive,
            // two are removed and Decide returns true because of the one left.
            enemyInRange.RemoveAll(e =>
            {
                if (e.gameObject == null || e.IsActive == false)
                {
                    return true;
                }

                IDefensiveComponent defensiveComponent = e.gameObject.GetComponent<IDefensiveComponent>();

                if (defensiveComponent == null || defensiveComponent.Amount <= 0)
                {
                    return true;
                }

                return false;
            });

            return enemyInRange.Count > 0;
        }
    }
}
