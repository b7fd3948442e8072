/*
 * Five perk kinds, numbered 0 to 4 in declaration order.
 */
namespace BriroTia
{
    public enum PerkType
    {
        TownHall,
        UnlockStructure,
        UnlockBuilding,
        UpgradeTroops,
        ExpandColonyLimits
    }
}
