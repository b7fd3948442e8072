/*
 * Request holding one CrateType set at construction; since enums accept any cast int, an unnamed
 * value passes through unchecked.
 */
namespace BriroTia
{
    public class ClaimCrownChestServiceRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly CrateType type;

        #endregion

        #region Constructors

        public ClaimCrownChestServiceRequestVO(CrateType type)
        {
            this.type = type;
        }

        #endregion

        #region Properties

        public CrateType Type { get { return type; } }

        #endregion
    }
}
