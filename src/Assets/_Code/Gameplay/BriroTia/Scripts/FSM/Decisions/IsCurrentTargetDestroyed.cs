/*
 * Treats the AI's current target as destroyed when it is missing, its object is inactive, or its
 * Amount is zero or below. It returns whether that matches isSet, so isSet false inverts the
 * check.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsCurrentTargetDestroyed : FSMDecisionData
    {
        private BriroTiaAI ai;
        [SerializeField]
        private bool isSet = true;

        public IsCurrentTargetDestroyed() : base()
        {

        }

        public override bool Decide(GameObject target)
        {
            if (ai == null)
            {
                ai = target.GetComponent<BriroTiaAI>();
            }

            bool destroyed = ai.CurrentTarget == null || ai.CurrentTarget.gameObject.activeSelf == false || ai.CurrentTarget.Amount <= 0;

            bool result = destroyed == isSet;

            return result;
        }
    }
}
