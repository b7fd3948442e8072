/*
 * Members number in order from zero: Normal 0 through Operation 3.
 */
namespace BriroTia
{
    public enum BattleMode
    {
        Normal,
        PVP,
        Campaign,
        Operation
    }
}
