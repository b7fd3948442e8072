/*
 * A service request carrying a slot id and an upgrade id, both of which can be set after
 * construction. The constructor takes them as two adjacent ints, so swapping slotid and upgradeid
 * compiles without error.
 */
namespace BriroTia
{
    public class UpgradeBuildingRequestVO : IServiceRequestVO
    {
        #region Fields

        private int slotid;

        private int upgradeid;

        #endregion

        #region Constructors

        public UpgradeBuildingRequestVO(int slotid, int upgradeid)
        {
            this.slotid = slotid;
            this.upgradeid = upgradeid;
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

        public int UpgradeId
        {
            get
            {
                return upgradeid;
            }
            set
            {
                upgradeid = value;
            }
        }

        #endregion
    }
}
