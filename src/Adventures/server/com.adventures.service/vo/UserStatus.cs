/*
 * InFTUE is the only member, so it is also the default value 0.
 */
namespace BriroTia
{
    public enum UserStatus
    {
        InFTUE
    }
}
