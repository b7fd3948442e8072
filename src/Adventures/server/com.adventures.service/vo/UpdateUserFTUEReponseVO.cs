/*
 * An empty service response with no fields. Only its type carries meaning.
 */
namespace BriroTia
{
    public class UpdateUserFTUEReponseVO: IServiceResponseVO
    {
        #region Constructors

        public UpdateUserFTUEReponseVO()
        {
            
        }

        #endregion
    }
}
