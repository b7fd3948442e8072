using UnityEngine;

namespace BriroTia
{
    // The behaviour of a skill instance: set up for its owner, then activated and deactivated by the owner's skill component.
    public interface IAISkillComponent
    {
        /// <summary>
        /// Called before activation. BaseSkillComponent moves to the owner's position here.
        /// </summary>
        void Init(Transform owner, SkillVO skillVO, SkillLevelVO skillLevelVO);
        void ActivateSkill();
        void DesactivateSkill();
    }
}
