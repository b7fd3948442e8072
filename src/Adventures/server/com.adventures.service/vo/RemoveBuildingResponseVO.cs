/*
 * A service response wrapping a SlotVO. The Slot setter can replace the reference, and the SlotVO
 * itself is mutable, so changes made through it are visible to every holder.
 */
namespace BriroTia
{
    public class RemoveBuildingResponseVO : IServiceResponseVO
    {
        #region Fields

        private SlotVO slot;

        #endregion

        #region Constructors

        public RemoveBuildingResponseVO(SlotVO slot)
        {
            this.slot = slot;
        }

        #endregion

        #region Properties

        public SlotVO Slot
        {
            get
            {
                return slot;
            }
            set
            {
                slot = value;
            }
        }

        #endregion

    }
}
