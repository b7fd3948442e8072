/*
 * A service request carrying one readonly slot index, set in the constructor. The value is passed
 * through with no range check.
 */
namespace BriroTia
{
    public class SpeedUpCrateOpeningRequestVO: IServiceRequestVO
    {

        #region Fields

        private readonly int slotindex;

        #endregion

        #region Constructors

        public SpeedUpCrateOpeningRequestVO(int slotindex)
        {
            this.slotindex = slotindex;
        }

        #endregion

        #region Properties

        public int SlotIndex
        {
            get
            {
                return slotindex;
            }
        }

        #endregion

    }
}
