/*
 * Only None exists; its value is 0, the default.
 */
namespace BriroTia
{
    public enum ResourcesReason
    {
        None
    }
}
