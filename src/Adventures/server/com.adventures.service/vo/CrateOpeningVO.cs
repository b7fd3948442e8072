/*
 * Pairs a CrateVO with a list of CrateRewardVO entries, both stored by reference at construction.
 * The list is neither copied nor checked, so an empty, null or later-modified list shows through
 * Rewards.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class CrateOpeningVO
    {
        #region Fields

        private readonly List<CrateRewardVO> rewards;
        private readonly CrateVO crate;

        #endregion

        #region Constructors

        public CrateOpeningVO(List<CrateRewardVO> rewards, CrateVO crate)
        {
            this.rewards = rewards;
            this.crate = crate;
        }

        #endregion

        #region Properties

        public List<CrateRewardVO> Rewards { get { return rewards; } }
        public CrateVO Crate               { get { return crate; } }

        #endregion
    }
}
