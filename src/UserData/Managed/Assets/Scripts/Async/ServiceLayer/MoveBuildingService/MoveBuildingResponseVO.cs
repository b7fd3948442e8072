/*
 * Response payload returning a single SlotVO, which any holder can replace through the Slot
 * setter.
 */
namespace BriroTia
{
    public class MoveBuildingResponseVO : IServiceResponseVO
    {
        private SlotVO slot;

        public MoveBuildingResponseVO(SlotVO slot)
        {
            this.slot = slot;
        }

        public SlotVO Slot
        {
            get { return slot; }
            set { slot = value; }
        }
    }
}
