/*
 * Response carrying one CrateOpeningVO, set by the constructor and read through Crate; the object
 * is held by reference, not copied.
 */
namespace BriroTia
{
    public class ClaimEndSeasonRewardResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly CrateOpeningVO crate;

        #endregion

        #region Constructors

        public ClaimEndSeasonRewardResponseVO(CrateOpeningVO crate)
        {
            this.crate = crate;
        }

        #endregion

        #region Properties

        public CrateOpeningVO Crate { get { return crate; } }

        #endregion
    }
}
