/*
 * Wraps a list of ChatMessageVO. The field is readonly, but the list is the caller's and stays
 * mutable. Unlike the request and response classes around it, this class implements no service
 * interface.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class ReceiveChatMessageServiceResponseVO
    {
        private readonly List<ChatMessageVO> messages;

        public ReceiveChatMessageServiceResponseVO(List<ChatMessageVO> messages)
        {
            this.messages = messages;
        }

        public List<ChatMessageVO> Messages
        {
            get
            {
                return messages;
            }
        }
    }
}
