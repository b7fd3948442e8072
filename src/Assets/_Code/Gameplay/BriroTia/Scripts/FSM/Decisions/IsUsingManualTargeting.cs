/*
 * Compares the heroes controller's manual-targeting flag with isSet. When no battle mediator
 * instance exists, it returns false whatever isSet is.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsUsingManualTargeting : FSMDecisionData
    {
        [SerializeField]
        private bool isSet = true;
        public IsUsingManualTargeting() : base()
        {

        }

        public override bool Decide(GameObject target)
        {
            return BattleMediator.Instance != null && BattleMediator.Instance.HeroesController.IsUsingManualTargeting == isSet;
        }
    }
}
