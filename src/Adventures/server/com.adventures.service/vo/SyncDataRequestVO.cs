/*
 * An empty service request. Its type alone is the message.
 */
namespace BriroTia
{
    public class SyncDataRequestVO: IServiceRequestVO
    {
        
        #region Constructors

        public SyncDataRequestVO()
        {
           
        }

        #endregion

    }
}
