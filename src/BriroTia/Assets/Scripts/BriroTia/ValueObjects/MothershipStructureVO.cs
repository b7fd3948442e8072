using System;
using System.Collections.Generic;

namespace BriroTia
{
    /// <summary>
    /// Mothership structure.
    /// </summary>
    public class MothershipStructureVO : IIdentifiableItemVO
    {
        /// <summary>
        /// Id, template id, level, cost and perk description can be reassigned after construction.
        /// The XP reward, perk values, upgrade time and minimum town hall level are fixed once the
        /// object is built.
        /// </summary>
        private Int32 id;
        private Int32 mothershipstructuretemplateid;
        private Int32 level;
        private ResourcesVO cost;
        private String perkdescription;
        private readonly Int32 xpreward;
        private readonly List<Int32> perkvalues;
        private readonly Int32 upgradetime;
        private readonly Int32 mintownhalllevel;

        /// <summary>
        /// No argument is checked. A null cost, description or perk list is kept as given, and zero
        /// or negative numbers are stored unchanged.
        /// </summary>
        public MothershipStructureVO(Int32 id, Int32 mothershipstructuretemplateid, Int32 level, ResourcesVO cost,
                                     String perkdescription, Int32 xpreward, List<Int32> perkvalues, Int32 upgradetime, Int32 mintownhalllevel)
        {
            this.id = id;
            this.mothershipstructuretemplateid = mothershipstructuretemplateid;
            this.level = level;
            this.cost = cost;
            this.perkdescription = perkdescription;
            this.xpreward = xpreward;
            // The list is stored by reference, not copied. Later changes the caller makes to it
            // show through PerkValues, even though the field is readonly.
            this.perkvalues = perkvalues;
            this.upgradetime = upgradetime;
            this.mintownhalllevel = mintownhalllevel;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the mothership structure template identifier.
        /// </summary>
        /// <value>The mothership structure template identifier.</value>
        public Int32 MothershipStructureTemplateId
        {
            get { return mothershipstructuretemplateid; }
            set { mothershipstructuretemplateid = value; }
        }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The level.</value>
        public Int32 Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Gets or sets the cost.
        /// </summary>
        /// <value>The cost.</value>
        public ResourcesVO Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        /// <summary>
        /// Gets or sets the perk description.
        /// </summary>
        /// <value>The perk description.</value>
        public String PerkDescription
        {
            get { return perkdescription; }
            set { perkdescription = value; }
        }

        /// <summary>
        /// Gets the xp reward.
        /// </summary>
        /// <value>The xp reward.</value>
        public Int32 XpReward                       { get { return xpreward; } }

        /// <summary>
        /// Gets the perk values.
        /// </summary>
        /// <value>The perk values.</value>
        public List<Int32> PerkValues                      { get { return perkvalues; } }

        /// <summary>
        /// Gets the upgrade time.
        /// </summary>
        /// <value>The upgrade time.</value>
        public Int32 UpgradeTime                    { get { return upgradetime; } }

        /// <summary>
        /// Gets the min town hall level.
        /// </summary>
        /// <value>The min town hall level.</value>
        public Int32 MinTownHallLevel               { get { return mintownhalllevel; } }
    }
}
