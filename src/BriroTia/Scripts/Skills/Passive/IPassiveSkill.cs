/*
 * Contract for a passive skill that is set up from its data and level.
 */
namespace BriroTia
{
    public interface IPassiveSkill
    {
        void Init(PassiveSkillsVO passiveSkillVO, int currentLevel);
    }
}
