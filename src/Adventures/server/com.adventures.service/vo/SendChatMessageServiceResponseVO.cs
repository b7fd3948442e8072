/*
 * A service response with no fields. An instance carries no data, only its type.
 */
namespace BriroTia
{
    public class SendChatMessageServiceResponseVO : IServiceResponseVO
    {

        #region Constructors

        public SendChatMessageServiceResponseVO()
        {
        }

        #endregion

    }
}
