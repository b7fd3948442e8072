/*
 * Request holding one int slot index fixed at construction; it is not range-checked here, so
 * negative or oversized indexes pass through.
 */
namespace BriroTia
{
    public class ClaimQuestRewardServiceRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly int slotIndex;

        #endregion

        #region Constructors

        public ClaimQuestRewardServiceRequestVO(int slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        #endregion

        #region Properties

        public int SlotIndex { get { return slotIndex; } }

        #endregion
    }
}
