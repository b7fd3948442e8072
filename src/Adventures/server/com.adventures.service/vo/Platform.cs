/*
 * An enum type that declares no named values at all.
 */
namespace BriroTia
{
    public enum Platform
    {
    }
}
