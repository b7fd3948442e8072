/*
 * Names a category of mothership structures by id and type string and lists the ids it contains.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class MothershipStructureCategoriesVO : IIdentifiableItemVO
    {
        private Int32 id;
        /// <summary>
        /// Both the list reference, through its setter, and its contents can be replaced, while
        /// type is readonly.
        /// </summary>
        private List<Int32> substructuresids;
        private readonly String type;

        public MothershipStructureCategoriesVO(Int32 id, List<Int32> substructuresids, String type)
        {
            this.id = id;
            this.substructuresids = substructuresids;
            this.type = type;
        }

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        public List<Int32> SubStructuresIds
        {
            get { return substructuresids; }
            set { substructuresids = value; }
        }
        public String Type                          { get { return type; } }
    }
}
