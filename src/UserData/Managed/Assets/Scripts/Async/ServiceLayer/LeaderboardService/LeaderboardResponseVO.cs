/*
 * Leaderboard service response that pairs a list of entries with the league id they belong to; the
 * league id is fixed at construction, but the entry list can be replaced.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class LeaderboardResponseVO : IServiceResponseVO
    {
        private List<LeaderboardEntryVO> listleaderboardentryvo;
        private readonly Int32 leagueid;

        public LeaderboardResponseVO(List<LeaderboardEntryVO> listleaderboardentryvo, Int32 leagueid)
        {
            this.listleaderboardentryvo = listleaderboardentryvo;
            this.leagueid = leagueid;
        }

        /// <summary>
        /// The constructor and this getter keep the caller's list instance, and the setter swaps in
        /// a new reference, so changes to either list stay visible through it.
        /// </summary>
        public List<LeaderboardEntryVO> ListLeaderboardEntryVO
        {
            get { return listleaderboardentryvo; }
            set { listleaderboardentryvo = value; }
        }

        public Int32 LeagueId                       { get { return leagueid; } }
    }
}
