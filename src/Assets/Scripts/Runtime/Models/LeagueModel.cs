/*
 * Keyed store of leagues that can also return them sorted by ascending SortOrder.
 */
using System.Collections.Generic;

namespace BriroTia {
    public class LeagueModel : DataModel<LeagueVO> {
        public LeagueModel() {
        }
        
        /// <summary>
        /// Return all league sorted by their position in the league tree
        /// </summary>
        public IList<LeagueVO> GetOrdered() {
            // A new list, so sorting leaves the stored dictionary untouched; List.Sort is not
            // stable, so leagues with equal SortOrder may come in any order.
            List<LeagueVO> leaguesList = new List<LeagueVO>(valueObjects.Values);

            IComparer<LeagueVO> comparer = new LeagueModelOrderingClass();
            leaguesList.Sort(comparer);
            return leaguesList;
        }
    }

    public class LeagueModelOrderingClass : IComparer<LeagueVO> {
            public int Compare(LeagueVO x, LeagueVO y) {
                int compare = 0;
                if (compare == 0) {
                    compare = x.SortOrder.CompareTo(y.SortOrder);
                }

                return compare;
            }
        }
}
