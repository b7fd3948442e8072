using System.Collections.Generic;

namespace BriroTia {
    /// <summary>
    /// This class represents the daily rewards.
    /// </summary>
    public class DailyRewardModel : DataModel<DailyRewardVO> {
        public DailyRewardModel() {
        }

        /// <summary>
        /// Get all daily rewards by league. These daily rewards are sorted by sortOrder parameter
        /// </summary>
        /// <param name="leagueId">Id of the league selected</param>
        /// <returns>A ordered list of dailyRewards</returns>
        public IList<DailyRewardVO> GetDailyRewardByLeague(int leagueId) {
            // An unknown league gives an empty list.
            List<DailyRewardVO> dailyRewards = new List<DailyRewardVO>();
            IList<DailyRewardVO> allDaily = Get();
            foreach (DailyRewardVO daily in allDaily) {
                if (daily.LeagueId == leagueId) {
                    dailyRewards.Add(daily);
                }
            }

            //Ordering the list
            IComparer<DailyRewardVO> comparer = new DailyRewardModelOrderingClass();
            // Sorts by ascending SortOrder. List.Sort is unstable, so equal SortOrder values have
            // no fixed order.
            dailyRewards.Sort(comparer);
            return dailyRewards;
        }

        /// <summary>
        /// Get the number of days of the daily rewards for a specific league
        /// </summary>
        /// <param name="leagueId">Id of the league</param>
        public int GetNbDayByLeague(int leagueId) {
            // Each reward entry of the league counts as one day, so 7 entries give 7. An unknown
            // league gives 0.
            int numberDays = 0;
            IList<DailyRewardVO> allDaily = Get();
            foreach (DailyRewardVO daily in allDaily) {
                if (daily.LeagueId == leagueId) {
                    numberDays++;
                }
            }

            return numberDays;
        }

        public class DailyRewardModelOrderingClass : IComparer<DailyRewardVO> {
            public int Compare(DailyRewardVO x, DailyRewardVO y) {
                int compare = x.SortOrder.CompareTo(y.SortOrder);
                return compare;
            }
        }
    }
}
