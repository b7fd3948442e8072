/*
 * Request payload for the leaderboard service that carries only a league id, fixed at construction
 * and read-only.
 */
using System;

namespace BriroTia
{
    public class LeaderboardRequestVO : IServiceRequestVO
    {
        private readonly Int32 leagueid;

        public LeaderboardRequestVO(Int32 leagueid)
        {
            this.leagueid = leagueid;
        }

        public Int32 LeagueId                       { get { return leagueid; } }
    }
}
