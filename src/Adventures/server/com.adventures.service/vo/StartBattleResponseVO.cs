/*
 * An empty service response. Only its type carries meaning.
 */
namespace BriroTia
{
    public class StartBattleResponseVO: IServiceResponseVO
    {
        
        #region Constructors

        public StartBattleResponseVO()
        {
            
        }

        #endregion

    }
}
