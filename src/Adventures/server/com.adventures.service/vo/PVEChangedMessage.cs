/*
 * Wraps a single PVEMissionVO in a message object. The mission reference is set once in the
 * constructor and only read afterwards.
 */
namespace BriroTia
{
    public class PVEChangedMessage
    {
        private readonly PVEMissionVO mission;

        public PVEChangedMessage(PVEMissionVO mission)
        {
            this.mission = mission;
        }

        public PVEMissionVO Mission
        {
            get
            {
                return mission;
            }
        }
    }
}
