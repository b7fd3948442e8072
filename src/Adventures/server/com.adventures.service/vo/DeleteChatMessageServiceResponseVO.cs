/*
 * Empty response type; it carries no fields, only its type.
 */
namespace BriroTia
{
    public class DeleteChatMessageServiceResponseVO : IServiceResponseVO
    {
    }
}
