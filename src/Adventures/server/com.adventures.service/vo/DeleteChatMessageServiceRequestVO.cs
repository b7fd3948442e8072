/*
 * Service request naming a chat message to delete; the id is stored unchanged, null included, and
 * is only read through MessageId.
 */
namespace BriroTia
{
    public class DeleteChatMessageServiceRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly string messageId;

        #endregion

        #region Constructors

        public DeleteChatMessageServiceRequestVO(string messageId)
        {
            this.messageId = messageId;
        }

        #endregion

        #region Properties

        public string MessageId { get { return messageId; } }

        #endregion
    }
}
