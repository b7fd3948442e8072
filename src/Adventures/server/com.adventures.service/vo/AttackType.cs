/*
 * Members number from zero in order: Default 0, AOE 1, NearestEnemy 2.
 */
namespace BriroTia
{
    public enum AttackType
    {
        Default,
        AOE,
        NearestEnemy
    }
}
