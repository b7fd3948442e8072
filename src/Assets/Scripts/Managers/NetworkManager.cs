/*
 * A plain class that declares no members, so instances hold no state.
 */
namespace BriroTia
{
    public class NetworkManager
    {
    }
}
