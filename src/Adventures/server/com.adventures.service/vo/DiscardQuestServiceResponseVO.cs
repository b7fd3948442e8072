/*
 * Empty response type with no fields beyond its type identity.
 */
namespace BriroTia
{
    public class DiscardQuestServiceResponseVO : IServiceResponseVO
    {
    }
}
