using System.Collections.Generic;
using System.Linq;

namespace BriroTia {
    public class CrateModel : DataModel<CrateVO> {
        public CrateModel() {
        }
        /// <summary>
        /// Get the purchasable crates in the order they should be displayed
        /// </summary>
        public List<CrateVO> GetPurchasable()
        {
            // Get returns a fresh list, so sorting never reorders the model. OfType also drops
            // null entries.
            List<CrateVO> purchasableCrate = Get().OfType<CrateVO>().Where(s => s.IsPurchasable == true).ToList();
            IComparer<CrateVO> comparer = new CrateModelOrderingClass();
            // List.Sort is unstable, so crates with equal SortOrder may come out in any order.
            purchasableCrate.Sort(comparer);
            return purchasableCrate;
        }

        /// <summary>
        /// Compare method logic used to order the crates
        /// </summary>
        public class CrateModelOrderingClass : IComparer<CrateVO>
        {
            public int Compare(CrateVO x, CrateVO y)
            {
                int compare = 0;
                if (compare == 0)
                {
                    compare = x.SortOrder.CompareTo(y.SortOrder);
                }

                return compare;
            }
        }
    }
}
