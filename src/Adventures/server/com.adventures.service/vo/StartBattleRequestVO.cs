/*
 * A service request carrying a list of hero ids. The field is readonly, but the list is the
 * caller's, so later edits to it change this request too.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class StartBattleRequestVO: IServiceRequestVO
    {

        #region Fields

        private readonly List<int> heroes;

        #endregion

        #region Constructors
        
        public StartBattleRequestVO(List<int> heroes)
        {
            this.heroes = heroes;
        }

        #endregion

        #region Properties

        public List<int> Heroes
        {
            get
            {
                return heroes;
            }
        }

        #endregion

    }
}
