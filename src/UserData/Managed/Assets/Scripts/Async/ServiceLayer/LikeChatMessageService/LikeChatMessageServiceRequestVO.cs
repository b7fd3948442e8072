/*
 * Request payload carrying one chat message id as a string, fixed at construction and read-only.
 */
using System;

namespace BriroTia
{
    public class LikeChatMessageServiceRequestVO : IServiceRequestVO
    {
        private readonly String id;

        public LikeChatMessageServiceRequestVO(String id)
        {
            this.id = id;
        }

        public String Id                    { get { return id; } }
    }
}
