/*
 * Declares no named members, so only zero or integer casts exist.
 */
namespace BriroTia
{
    public enum AssetResourcesType
    {
    }
}
