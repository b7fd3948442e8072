/*
 * Two feature kinds: Social is 0 and Operations is 1. FeatureVO stores them.
 */
namespace BriroTia
{
    public enum Features
    {
        Social,
        Operations
    }
}
