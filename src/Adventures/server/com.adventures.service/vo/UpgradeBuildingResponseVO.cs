/*
 * A service response wrapping a SlotVO that can be swapped through its setter, in the same shape
 * as RemoveBuildingResponseVO. The slot object itself remains mutable.
 */
namespace BriroTia
{
    public class UpgradeBuildingResponseVO : IServiceResponseVO
    {
        #region Fields

        private SlotVO slot;

        #endregion

        #region Constructors

        public UpgradeBuildingResponseVO(SlotVO slot)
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
