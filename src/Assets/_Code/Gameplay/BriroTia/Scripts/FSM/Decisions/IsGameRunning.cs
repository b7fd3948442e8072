/*
 * Returns true only when a battle mediator instance exists and reports the game as running; the
 * null check makes it false before a mediator is available.
 */
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsGameRunning : FSMDecisionData
    {
        private BriroTiaAI ai;

        public IsGameRunning() : base()
        {
            
        }

        public override bool Decide(GameObject target)
        {
            if (ai == null)
            {
                ai = target.GetComponent<BriroTiaAI>();
            }
            return BattleMediator.Instance != null && BattleMediator.Instance.IsGameRunning;
        }
    }
}
