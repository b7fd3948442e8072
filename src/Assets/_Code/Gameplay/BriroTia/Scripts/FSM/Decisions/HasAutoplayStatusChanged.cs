/*
 * Fires when autoplay flips in the configured direction while the state is active. OnEnterState
 * snapshots the mediator's autoplay flag, and Decide compares that snapshot with the live flag.
 * With activated false, an on-to-off change returns true; with activated true, an off-to-on change
 * does.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class HasAutoplayStatusChanged : FSMDecisionData
    {
        [SerializeField]
        private bool activated;
        private bool autoplayActive;
        public HasAutoplayStatusChanged() : base()
        {

        }

        public override void OnEnterState(GameObject target)
        {
            base.OnEnterState(target);
            autoplayActive = BattleMediator.Instance.AutoPlayActivated;
        }

        public override bool Decide(GameObject target)
        {
            if(activated == false && autoplayActive == true && BattleMediator.Instance.AutoPlayActivated == false)
            {
                return true;
            }


            if(activated == true && autoplayActive == false && BattleMediator.Instance.AutoPlayActivated == true)
            {
                return true;
            }

            // With no matching change, the snapshot is refreshed so that the next call compares
            // against the latest value.
            autoplayActive = BattleMediator.Instance.AutoPlayActivated;

            return false;
        }
    }
}
