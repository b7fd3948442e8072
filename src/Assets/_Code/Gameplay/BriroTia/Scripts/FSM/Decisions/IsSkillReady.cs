/*
 * Fetches the skill component on state entry and counts the skill as ready when SkillReadiness is
 * approximately zero. The comparison uses Mathf.Approximately rather than exact float equality.
 */
using Zendenor;
using UnityEngine;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class IsSkillReady : FSMDecisionData
    {
        private ISkillComponent skill;

        public IsSkillReady() : base()
        {
            
        }

        public override void OnEnterState(GameObject target)
        {
            base.OnEnterState(target);
            skill = target.GetComponent<ISkillComponent>();
        }

        public override bool Decide(GameObject target)
        {
            return Mathf.Approximately(skill.SkillReadiness, 0);
        }
    }
}
