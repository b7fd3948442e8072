/*
 * A service request carrying one chat message string, fixed at construction. The text is passed
 * through as given, with no length, null or empty check here.
 */
namespace BriroTia
{
    public class SendChatMessageServiceRequestVO : IServiceRequestVO
    {

        #region Fields

        private readonly string message;

        #endregion

        #region Constructors

        public SendChatMessageServiceRequestVO(string message)
        {
            this.message = message;
        }

        #endregion

        #region Properties

        public string Message
        {
            get
            {
                return message;
            }
        }

        #endregion

    }
}
