/*
 * Values start at Common = 1, so Legendary is 4 and 0 has no name.
 */
namespace BriroTia
{
    public enum HeroRarity
    {
        Common = 1,
        Rare,
        Epic,
        Legendary
    }
}
