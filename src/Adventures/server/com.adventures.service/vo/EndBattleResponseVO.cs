/*
 * Service response wrapping the BattleResultVO for an ended battle; the reference is stored once
 * and returned as is.
 */
namespace BriroTia
{
    public class EndBattleResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly BattleResultVO battleResultVO;

        #endregion

        #region Constructors

        public EndBattleResponseVO(BattleResultVO battleResultVO)
        {
            this.battleResultVO = battleResultVO;
        }

        #endregion

        #region Properties

        public BattleResultVO BattleResultVO { get { return battleResultVO; } }

        #endregion
    }
}
