/*
 * Read-only record grouping an id, a list of heroes and a LeagueVO.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class LeagueInfoVO : IIdentifiableItemVO
    {
        private readonly int id;
        private readonly List<HeroVO> herolist;
        private readonly LeagueVO league;

        /// <summary>
        /// The hero list and the league are stored by reference, so later changes to the caller's
        /// list show through HeroList.
        /// </summary>
        public LeagueInfoVO(int id, List<HeroVO> herolist, LeagueVO league)
        {
            this.id = id;
            this.herolist = herolist;
            this.league = league;
        }

        public int Id                               { get { return id; } }
        public List<HeroVO> HeroList                       { get { return herolist; } }
        public LeagueVO League                      { get { return league; } }
    }
}
