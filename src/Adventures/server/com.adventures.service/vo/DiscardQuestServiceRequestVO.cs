/*
 * Service request naming a quest slot to discard; the index is stored as given, with no range
 * check, and exposed read-only.
 */
namespace BriroTia
{
    public class DiscardQuestServiceRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly int slotIndex;

        #endregion

        #region Constructors

        public DiscardQuestServiceRequestVO(int slotIndex)
        {
            this.slotIndex = slotIndex;
        }

        #endregion

        #region Properties

        public int SlotIndex { get { return slotIndex; } }

        #endregion
    }
}
