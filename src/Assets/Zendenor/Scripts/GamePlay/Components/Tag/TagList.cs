using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zendenor
{
    /// <summary>
    /// Class used to hold a list of tags. Internal unitity lass
    /// </summary>
    [Serializable]
    public class TagList
    {
        #region Variables Declarations
        [SerializeField]
        [Tag]
        private InternalTag tags;
        #endregion

        #region CTOR
        /// <summary>
        /// Default contructor
        /// </summary>
        public TagList()
        {
        }
        #endregion

        #region Setter & Getter
        /// <summary>
        /// Get/Set the tags of the list
        /// </summary>
        public InternalTag Tags
        {
            get
            {
                return tags;
            }

            set
            {
                tags = value;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Check if the tag is in the list
        /// </summary>
        /// <param name="tagToCheck">The tag to check</param>
        public bool HasTag(InternalTag tagToCheck)
        {
            // Unlike TagFilter.HasTag, every checked bit must be present: a list of TAG1|TAG2
            // fails a check for TAG1|TAG3. HasTag(None) is always true.
            return (tags & tagToCheck) == tagToCheck;
        }

        /// <summary>
        /// Add a new tag to the list
        /// </summary>
        /// <param name="newTag">The new tag</param>
        public void AddTag(InternalTag newTag)
        {
            this.tags = tags | newTag;
        }

        /// <summary>
        /// Add a new tag to the list from Name
        /// </summary>
        /// <param name="newTagName">The new tag name.</param>
        public void AddTagByName(string newTagName)
        {
            InternalTag newTag = TagManager.GetTagByName(newTagName);
            AddTag(newTag);
        }

        /// <summary>
        /// Add a new tag to the list from a list of names
        /// </summary>
        /// <param name="newTagNames">New tags names</param>
        public void AddTagByNames(IList<string> newTagNames)
        {
            InternalTag newTag = TagManager.ConvertTagListNameToTag(newTagNames);
            AddTag(newTag);
        }

        public void RemoveTag(InternalTag tagToRemove)
        {
            // Only the given bits are cleared; bits that are not set are left alone.
            tags = tags & ~tagToRemove;
        }

        public void RemoveTagByName(string tagToRemove)
        {
            InternalTag tag = TagManager.GetTagByName(tagToRemove);
            RemoveTag(tag);
        }
        #endregion


        internal void Clear()
        {
            // An empty list overlaps no filter bit, so it passes only a TagFilter whose mask is
            // also empty.
            tags = InternalTag.None;
        }
    }
}
