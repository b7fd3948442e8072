/*
 * A service response pairing a PackVO with a CrateOpeningVO. Both are readonly references set once
 * in the constructor, and a null passed for either is stored without any check.
 */
namespace BriroTia
{
    public class PurchasePackResponseVO: IServiceResponseVO
    {
        
        #region Fields

        private readonly PackVO pack;

        private readonly CrateOpeningVO crate;

        #endregion

        #region Constructors

        public PurchasePackResponseVO(PackVO pack, CrateOpeningVO crate)
        {
            this.pack = pack;
            this.crate = crate;
        }

        #endregion

        #region Properties

        public PackVO Pack
        {
            get
            {
                return pack;
            }
        }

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
