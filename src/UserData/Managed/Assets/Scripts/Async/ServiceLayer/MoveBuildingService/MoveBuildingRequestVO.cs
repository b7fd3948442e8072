/*
 * Request payload for moving a building, naming a slot by id and giving three float coordinates
 * for it; all four values can be changed after construction through their setters.
 */
using System;

namespace BriroTia
{
    public class MoveBuildingRequestVO : IServiceRequestVO
    {
        private Int32 slotid;
        /// <summary>
        /// The coordinates are plain floats with no range checks, so any value, including NaN or
        /// infinity, is stored as given.
        /// </summary>
        private float slotx;
        private float sloty;
        private float slotz;

        public MoveBuildingRequestVO(Int32 slotid, float slotx, float sloty, float slotz)
        {
            this.slotid = slotid;
            this.slotx = slotx;
            this.sloty = sloty;
            this.slotz = slotz;
        }

        public Int32 SlotId
        {
            get { return slotid; }
            set { slotid = value; }
        }
        public float SlotX
        {
            get { return slotx; }
            set { slotx = value; }
        }
        public float SlotY
        {
            get { return sloty; }
            set { sloty = value; }
        }
        public float SlotZ
        {
            get { return slotz; }
            set { slotz = value; }
        }
    }
}
