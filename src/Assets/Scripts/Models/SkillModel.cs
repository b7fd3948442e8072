/*
 * Data model holding SkillVO entries through the shared DataModel base.
 */
namespace BriroTia
{
    public class SkillModel : DataModel<SkillVO>
    {
    }
}
