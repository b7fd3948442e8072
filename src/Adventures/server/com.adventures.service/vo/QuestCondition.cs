/*
 * Quest conditions: PlayHero is 0 and PlayRarity is 1.
 */
namespace BriroTia
{
    public enum QuestCondition
    {
        PlayHero,
        PlayRarity
    }
}
