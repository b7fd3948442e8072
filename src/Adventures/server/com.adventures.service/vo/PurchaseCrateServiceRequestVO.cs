/*
 * A service request carrying a single crate id, set once in the constructor and readonly
 * afterwards. It implements IServiceRequestVO, so it can be passed wherever that interface is
 * expected.
 */
namespace BriroTia
{
    public class PurchaseCrateServiceRequestVO: IServiceRequestVO
    {

        #region Fields

        private readonly int crateid;

        #endregion

        #region Constructors
        
        public PurchaseCrateServiceRequestVO(int crateid)
        {
            this.crateid = crateid;
        }

        #endregion

        #region Properties

        public int CrateId
        {
            get
            {
                return crateid;
            }
        }

        #endregion

    }
}
