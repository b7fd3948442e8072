/*
 * A service response wrapping one CrateOpeningVO. The reference is set in the constructor and only
 * read afterwards, and the class implements IServiceResponseVO.
 */
namespace BriroTia
{
    public class PurchaseCrateServiceResponseVO: IServiceResponseVO
    {
        
        #region Fields

        private readonly CrateOpeningVO crate;

        #endregion

        #region Constructors
        
        public PurchaseCrateServiceResponseVO(CrateOpeningVO crate)
        {
            this.crate = crate;
        }

        #endregion

        #region Properties

        public CrateOpeningVO Crate
        {
            get
            {
                return crate;
            }
        }

        #endregion

    }
}
