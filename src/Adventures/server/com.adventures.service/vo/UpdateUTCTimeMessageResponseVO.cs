/*
 * A service response carrying one readonly int UTCTime. Unlike ServerVO, whose UTCTime can be
 * reassigned, this value is fixed once built.
 */
namespace BriroTia
{
    public class UpdateUTCTimeMessageResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly int utctime;

        #endregion

        #region Constructors

        public UpdateUTCTimeMessageResponseVO(int utctime)
        {
            this.utctime = utctime;
        }

        #endregion

        #region Properties

        public int UTCTime
        {
            get
            {
                return utctime;
            }
        }

        #endregion
    }
}
