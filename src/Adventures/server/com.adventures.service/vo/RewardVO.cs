/*
 * Describes one reward held in a slot: a string id, a slot index, the CrateVO it holds, an int end
 * time for opening, and whether opening has started. The id and slot index are readonly. The
 * crate, end time and started flag can change in place, so one instance can move through its
 * opening states without being rebuilt.
 */
namespace BriroTia
{
    public class RewardVO
    {
        #region Fields

        private readonly string id;

        private readonly int slotindex;

        private CrateVO rewarddata;

        /// <summary>
        /// An int time value. This class fixes no unit or clock for it and does not compare it with
        /// anything.
        /// </summary>
        private int endopeningtime;

        private bool openstarted;

        #endregion

        #region Constructors

        public RewardVO(string id, int slotindex, CrateVO rewarddata, int endopeningtime, bool openstarted)
        {
            this.id = id;
            this.slotindex = slotindex;
            this.rewarddata = rewarddata;
            this.endopeningtime = endopeningtime;
            this.openstarted = openstarted;
        }

        #endregion

        #region Properties

        public string Id
        {
            get
            {
                return id;
            }
        }

        public int SlotIndex
        {
            get
            {
                return slotindex;
            }
        }

        public CrateVO RewardData
        {
            get
            {
                return rewarddata;
            }
            set
            {
                rewarddata = value;
            }           
        }

        public int EndOpeningTime
        {
            get
            {
                return endopeningtime;
            }
            set
            {
                endopeningtime = value;
            }
        }

        public bool OpenStarted
        {
            get
            {
                return openstarted;
            }

            set
            {
                openstarted = value;
            }
        }

        #endregion

    }
}
