/*
 * An immutable description of one stone: its id, name, tier, the AlterProperty it changes, a
 * description, and a list of float values. All six fields are readonly and exposed through getters
 * only. The list is the caller's reference, so its items can still change.
 */
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
    public class StoneVO: IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;

        private readonly string name;

        private readonly int tier;

        private readonly AlterProperty alterstat;

        private readonly string description;

        /// <summary>
        /// The list's length is not tied to the tier or to any level count here. Reading an index
        /// past its end throws ArgumentOutOfRangeException.
        /// </summary>
        private readonly List<float> levels;

        #endregion

        #region Constructors

        public StoneVO(int id, string name, int tier, AlterProperty alterstat, string description, List<float> levels)
        {
            this.id = id;
            this.name = name;
            this.tier = tier;
            this.alterstat = alterstat;
            this.description = description;
            this.levels = levels;
        }

        #endregion

        #region Properties

        public int Id
        {
            get
            {
                return id;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }


        public int Tier
        {
            get
            {
                return tier;
            }
        }

        public AlterProperty AlterStat
        {
            get
            {
                return alterstat;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public List<float> Levels
        {
            get
            {
                return levels;
            }
        }


        #endregion

    }
}
