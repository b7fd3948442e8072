/*
 * Holds a single int UTCTime value that can be read and reassigned. The class does no conversion,
 * so callers decide its unit and reference point.
 */
namespace BriroTia
{
    public class ServerVO
    {
        #region Fields

        private int utctime;

        #endregion

        #region Constructors

        public ServerVO(int utctime)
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
            set
            {
                utctime = value;
            }
        }

        #endregion
    }
}
