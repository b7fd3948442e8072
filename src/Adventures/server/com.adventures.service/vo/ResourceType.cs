/*
 * Count equals 4, the number of resource kinds listed before it.
 */
namespace BriroTia
{
    public enum ResourceType
    {
        Premium,
        Special1,
        Soft1,
        Soft2,
        Count
    }
}
