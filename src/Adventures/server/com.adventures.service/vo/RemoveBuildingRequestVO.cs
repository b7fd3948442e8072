/*
 * A service request carrying one slot id. The field is not readonly, so SlotId can still be
 * changed through its setter after construction.
 */
namespace BriroTia
{
    public class RemoveBuildingRequestVO : IServiceRequestVO
    {
        #region Fields

        private int slotid;

        #endregion

        #region Constructors

        public RemoveBuildingRequestVO(int slotid)
        {
            this.slotid = slotid;
        }

        #endregion

        #region Properties

        public int SlotId
        {
            get
            {
                return slotid;
            }
            set
            {
                slotid = value;
            }
        }

        #endregion
    }
}
