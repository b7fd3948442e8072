/*
 * Response wrapping a single CrateOpeningVO, stored by reference at construction and exposed as
 * Reward; a null argument is kept as null.
 */
namespace BriroTia
{
    public class ClaimCrownChestServiceResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly CrateOpeningVO reward;

        #endregion

        #region Constructors

        public ClaimCrownChestServiceResponseVO(CrateOpeningVO reward)
        {
            this.reward = reward;
        }

        #endregion

        #region Properties

        public CrateOpeningVO Reward { get { return reward; } }

        #endregion
    }
}
