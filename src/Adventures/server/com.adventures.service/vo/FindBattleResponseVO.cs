/*
 * Wraps the BattleVO of a find-battle reply in a read-only holder; the constructor stores it as
 * given, null included.
 */
namespace BriroTia
{
    public class FindBattleResponseVO : IServiceResponseVO
    {
        #region Fields

        private readonly BattleVO battleVO;

        #endregion

        #region Constructors

        public FindBattleResponseVO(BattleVO battleVO)
        {
            this.battleVO = battleVO;
        }

        #endregion

        #region Properties

        public BattleVO BattleVO { get { return battleVO; } }

        #endregion
    }
}
