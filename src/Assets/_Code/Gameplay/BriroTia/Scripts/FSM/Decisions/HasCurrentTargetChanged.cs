/*
 * Returns true once the AI's current target differs from the one captured on state entry. The
 * snapshot is taken only in OnEnterState, so after a change Decide keeps returning true until the
 * state is entered again.
 */
using UnityEngine;
using Zendenor;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class HasCurrentTargetChanged : FSMDecisionData
    {
        private IDefensiveComponent currentTarget;
        private BriroTiaAI ai;
        public HasCurrentTargetChanged() : base()
        {
            
        }

        public override void OnEnterState(GameObject target)
        {
            base.OnEnterState(target);
            
            if (ai == null)
            {
                ai = target.GetComponent<BriroTiaAI>();
            }
            currentTarget = ai.CurrentTarget;
        }

        public override bool Decide(GameObject target)
        {
            return currentTarget != ai.CurrentTarget;
        }
    }
}
