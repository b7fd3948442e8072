using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zendenor
{

    /// <summary>
    /// Class used to filter tag. Internal unitity lass
    /// </summary>
    [Serializable]
    public class TagFilter
    {
        #region Variables Declarations
        [SerializeField]
        [Tag]
        private InternalTag filterMask;
        #endregion

        #region CTOR
        /// <summary>
        /// Default contructor
        /// </summary>
        public TagFilter()
        {
        }

        /// <summary>
        /// Constructor with initial tags
        /// </summary>
        /// <param name="tag">Initial tags</param>
        public TagFilter(InternalTag tag)
        {
            this.filterMask = tag;
        }
        #endregion

        #region Setter & Getter
        /// <summary>
        /// Get/Set the tags defining the filter mask
        /// </summary>
        public InternalTag FilterMask
        {
            get
            {
                return filterMask;
            }

            set
            {
                filterMask = value;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Clear all the filter
        /// </summary>
        public void Clear()
        {
            filterMask = InternalTag.None;
        }

        /// <summary>
        /// Filter everything
        /// </summary>
        public void FilterEverything()
        {
            // Sets the 31 flags TAG0 to TAG30.
            filterMask = InternalTag.TAG0 |
                InternalTag.TAG1 |
                InternalTag.TAG2 |
                InternalTag.TAG3 |
                InternalTag.TAG4 |
                InternalTag.TAG5 |
                InternalTag.TAG6 |
                InternalTag.TAG7 |
                InternalTag.TAG8 |
                InternalTag.TAG9 |
                InternalTag.TAG10 |
                InternalTag.TAG11 |
                InternalTag.TAG12 |
                InternalTag.TAG13 |
                InternalTag.TAG14 |
                InternalTag.TAG15 |
                InternalTag.TAG16 |
                InternalTag.TAG17 |
                InternalTag.TAG18 |
                InternalTag.TAG19 |
                InternalTag.TAG20 |
                InternalTag.TAG21 |
                InternalTag.TAG22 |
                InternalTag.TAG23 |
                InternalTag.TAG24 |
                InternalTag.TAG25 |
                InternalTag.TAG26 |
                InternalTag.TAG27 |
                InternalTag.TAG28 |
                InternalTag.TAG29 |
                InternalTag.TAG30;
        }

        /// <summary>
        /// Check if the activated flags in the filter corresponding to the tag to filter
        /// </summary>
        /// <param name="tagToFilter">The tag use to filter</param>
        /// <returns>true if the tag to filter has at least one corresponding tag in the filter activated otherwise false</returns>
        public bool HasTag(InternalTag tagToFilter)
        {
            // An empty mask accepts every tag, even None. A full mask rejects None, because no bit
            // overlaps.
            if (this.filterMask == 0)
            {
                return true;
            }
            // Any overlap is enough: a mask of TAG1|TAG2 accepts TAG2|TAG5.
            return (filterMask & tagToFilter) != 0;
        }

        /// <summary>
        /// Add a new filter for this tag
        /// </summary>
        /// <param name="newTag">The new Tag</param>
        public void AddFilter(InternalTag newTag)
        {
            // Adding a tag that is already set leaves the mask unchanged.
            this.filterMask = filterMask | newTag;
        }

        public void AddFilterByName(string newTagName)
        {
            InternalTag tag = TagManager.GetTagByName(newTagName);
            AddFilter(tag);
        }

        public void AddFilterByNames(IList<string> newTagNames)
        {
            InternalTag tag = TagManager.ConvertTagListNameToTag(newTagNames);
            AddFilter(tag);
        }

        public void RemoveFilter(InternalTag tagToRemove)
        {
            // Removing a tag that is not set leaves the mask unchanged. Removing the last one
            // leaves an empty mask, which accepts everything.
            filterMask = filterMask & ~tagToRemove;
        }

        public void RemoveFilterByName(string tagToRemove)
        {
            InternalTag tag = TagManager.GetTagByName(tagToRemove);
            RemoveFilter(tag);
        }
        #endregion

        /// <summary>
        /// InternalTag is a value type, so later changes to either filter do not affect the other.
        /// </summary>
        internal void CopyFilter(TagFilter tagFilter)
        {
            this.filterMask = tagFilter.filterMask;
        }
    }
}
