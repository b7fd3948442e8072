/*
 * An immutable record of one stats override: a StatsOverrideType, an id, health and attack values,
 * and a list of battle ids. Every field is readonly and exposed through a getter only, though
 * anyone holding the list object can still edit it. TutorialVO keeps a list of these.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class StatsOverrideVO
    {
        #region Fields

            private readonly StatsOverrideType type;

            private readonly int id;

            private readonly int health;

            private readonly int attackvalue;

            /// <summary>
            /// Holds a list of ints. An empty or null list is stored as given.
            /// </summary>
            private readonly List<int> battleid;
        #endregion

        #region Constructors

        public StatsOverrideVO(StatsOverrideType type, int id, int health, int attackvalue, List<int> battleid)
        {
            this.type = type;
            this.id = id;
            this.health = health;
            this.attackvalue = attackvalue;
            this.battleid = battleid;
        }

        #endregion

        #region Properties

        public StatsOverrideType Type
        {
            get
            {
                return type;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
        }

        public int Health
        {
            get
            {
                return health;
            }
        }

        public int AttackValue
        {
            get
            {
                return attackvalue;
            }
        }

        public List<int> BattleId
        {
            get
            {
                return battleid;
            }
        }
        #endregion
    }
}
