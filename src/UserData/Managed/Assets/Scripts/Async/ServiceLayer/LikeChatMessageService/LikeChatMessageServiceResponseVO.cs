/*
 * Empty response type for the chat-message like service; it carries no data.
 */
namespace BriroTia
{
    public class LikeChatMessageServiceResponseVO : IServiceResponseVO
    {
        public LikeChatMessageServiceResponseVO()
        {
        }
    }
}
