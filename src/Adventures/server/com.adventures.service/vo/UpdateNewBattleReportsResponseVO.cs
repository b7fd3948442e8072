/*
 * A service response carrying one readonly int count set in the constructor. Zero or negative
 * values pass through unchanged, since nothing here checks them.
 */
namespace BriroTia
{
    public class UpdateNewBattleReportsResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly int newbattlereports;

        #endregion

        #region Constructors

        public UpdateNewBattleReportsResponseVO(int newbattlereports)
        {
            this.newbattlereports = newbattlereports;
        }

        #endregion

        #region Properties

        public int NewBattleReports
        {
            get
            {
                return newbattlereports;
            }
        }

        #endregion
    }
}
