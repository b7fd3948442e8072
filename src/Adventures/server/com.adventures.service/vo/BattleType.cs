/*
 * Members count from zero: PVP 0, PVE 1, FTUE 2, Test 3.
 */
namespace BriroTia
{
    public enum BattleType
    {
        PVP,
        PVE,
        FTUE,
        Test
    }
}
