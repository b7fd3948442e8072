using System;

namespace BriroTia
{
    /// <summary>
    /// Open reward service request.
    /// </summary>
    public class OpenRewardServiceRequestVO : IServiceRequestVO
    {
        /// <summary>
        /// Slot index and crate are fixed at construction. The index is not range-checked here, so
        /// negative or oversized values pass through.
        /// </summary>
        private readonly Int32 slotindex;
        /// <summary>
        /// The crate is kept by reference, so changes made to it elsewhere show through CrateVO.
        /// </summary>
        private readonly CrateVO cratevo;

        public OpenRewardServiceRequestVO(Int32 slotindex, CrateVO cratevo)
        {
            this.slotindex = slotindex;
            this.cratevo = cratevo;
        }

        /// <summary>
        /// Gets the index of the slot.
        /// </summary>
        /// <value>The index of the slot.</value>
        public Int32 SlotIndex                      { get { return slotindex; } }

        /// <summary>
        /// Gets the CrateVO.
        /// </summary>
        /// <value>The CrateVO.</value>
        public CrateVO CrateVO                      { get { return cratevo; } }
    }
}
