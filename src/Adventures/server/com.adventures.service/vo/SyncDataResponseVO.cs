/*
 * An empty service response with no fields. Only its type carries meaning.
 */
namespace BriroTia
{
    public class SyncDataResponseVO: IServiceResponseVO
    {

        #region Constructors
     
        public SyncDataResponseVO()
        {
            
        }

        #endregion


    }
}
