/*
 * Members number in order from zero: Crown 0, PVE 1, PVO 2.
 */
namespace BriroTia
{
    public enum CrateType
    {
        Crown,
        PVE,
        PVO
    }
}
