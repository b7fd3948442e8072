/*
 * Carries the arguments of a find-battle request: a map id, a revenge report id and a battle mode.
 * Each is set once in the constructor and read back through a getter.
 */
namespace BriroTia
{
    public class FindBattleRequestVO : IServiceRequestVO
    {
        #region Fields

        private readonly int mapId;
        private readonly string revengeReportId;
        private readonly BattleMode battleMode;

        #endregion

        #region Constructors

        /// <summary>
        /// No argument is checked, so a null report id is stored and returned as it is.
        /// </summary>
        public FindBattleRequestVO(int mapId, string revengeReportId, BattleMode battleMode)
        {
            this.mapId = mapId;
            this.revengeReportId = revengeReportId;
            this.battleMode = battleMode;
        }

        #endregion

        #region Properties

        public int MapId              { get { return mapId; } }
        public string RevengeReportId { get { return revengeReportId; } }
        public BattleMode BattleMode  { get { return battleMode; } }

        #endregion
    }
}
