/*
 * An empty service response with no fields. Its type alone is the content.
 */
namespace BriroTia
{
    public class UpdateUserFTUEResponseVO: IServiceResponseVO
    {
        #region Constructors

        public UpdateUserFTUEResponseVO()
        {
            
        }

        #endregion
    }
}
