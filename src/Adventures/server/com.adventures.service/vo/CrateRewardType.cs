/*
 * Declares no members, so instances hold zero or a cast integer.
 */
namespace BriroTia
{
    public enum CrateRewardType
    {
    }
}
