/*
 * Lets an alter change a skill's cooldown by passing it through Apply.
 */
using Zendenor;

namespace BriroTia
{
    public class HeroSkillTriggerComponent : SkillComponent
    {
        public void AddAlter(IAlter alter)
        {
            Cooldown = alter.Apply(Cooldown);
        }
    }
}
