/*
 * Response carrying one MothershipVO, held by reference from the constructor and exposed through
 * the get-only Mothership property.
 */
namespace BriroTia
{
    public class ClaimMothershipUpgradeServiceResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly MothershipVO mothership;

        #endregion

        #region Constructors

        public ClaimMothershipUpgradeServiceResponseVO(MothershipVO mothership)
        {
            this.mothership = mothership;
        }

        #endregion

        #region Properties

        public MothershipVO Mothership { get { return mothership; } }

        #endregion
    }
}
