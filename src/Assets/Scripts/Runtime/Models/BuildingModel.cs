/*
 * Declares a BuildingTemplateVO data model and a comparer that puts buildings with unlocked
 * templates first, then orders by SortOrder.
 */
using System.Collections.Generic;

namespace BriroTia {
    public class BuildingModel : DataModel<BuildingTemplateVO> {
    }

    public class BuildingModelOrderingClass : IComparer<BuildingVO> {
        public int Compare(BuildingVO x, BuildingVO y) {
            int ordering = x.BuildingTemplate.IsLocked.CompareTo(y.BuildingTemplate.IsLocked);
            if (ordering == 0) ordering = x.BuildingTemplate.SortOrder.CompareTo(y.BuildingTemplate.SortOrder);
            return ordering;
        }
    }
}
