/*
 * Passive skill data model that adds nothing to its DataModel base for PassiveSkillsVO.
 */
namespace BriroTia
{
    public class PassiveSkillModel : DataModel<PassiveSkillsVO>
    {
    }
}
