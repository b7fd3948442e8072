/*
 * Response pairing a CrateOpeningVO with an int NextDailyRewardAvailableTime, both fixed by the
 * constructor. The time is a bare int with no unit or range enforced here, and the crate object is
 * held by reference.
 */
namespace BriroTia
{
    public class ClaimDailyRewardResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly CrateOpeningVO crate;
        private readonly int nextDailyRewardAvailableTime;

        #endregion

        #region Constructors

        public ClaimDailyRewardResponseVO(CrateOpeningVO crate, int nextDailyRewardAvailableTime)
        {
            this.crate = crate;
            this.nextDailyRewardAvailableTime = nextDailyRewardAvailableTime;
        }

        #endregion

        #region Properties

        public CrateOpeningVO Crate             { get { return crate; } }
        public int NextDailyRewardAvailableTime { get { return nextDailyRewardAvailableTime; } }

        #endregion
    }
}
