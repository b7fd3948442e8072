/*
 * Holds mutable battle state. The constructor sets RequestedPVE to -1 and BattleMode to PVP; the
 * other properties keep their defaults.
 */
namespace BriroTia
{
    public class BattleModel
    {
        public BattleModel()
        {
            RequestedPVE = -1;
            BattleMode = BattleMode.PVP;
        }

        public bool IsActive { get; set; }
        public int BattleCounter { get; set; }
        public int RequestedPVE { get; set; }
        public string RevengeReportId { get; set; }
        public BattleMode BattleMode { get; set; }
        public bool IsLastResultVictory { get; set; }
    }
}
