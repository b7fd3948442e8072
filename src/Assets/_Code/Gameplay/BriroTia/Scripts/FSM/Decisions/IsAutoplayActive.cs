/*
 * Returns the battle mediator's autoplay flag as it stands each time Decide is called.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsAutoplayActive : FSMDecisionData
    {
        public IsAutoplayActive() : base()
        {
        }

        public override bool Decide(GameObject target)
        {
            return BattleMediator.Instance.AutoPlayActivated;
        }
    }
}
