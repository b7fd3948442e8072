/*
 * Describes one level of a skill: its own id, the skill id, the level number, a cooldown, a
 * duration, a range, and a SkillStatsVO with the detailed figures. The six scalar fields can be
 * set through their properties, while the stats reference is readonly. SkillStatsVO itself exposes
 * only getters, so once built, a level's detailed stats cannot be changed through either class.
 */
namespace BriroTia
{
    public class SkillLevelVO
    {
        #region Fields

        private int id;

        private int skillid;

        private int level;

        /// <summary>
        /// The cooldown is an int while the duration and range are floats, so a fractional cooldown
        /// cannot be stored here.
        /// </summary>
        private int skillcooldown;

        private float skillduration;

        private float skillrange;

        private readonly SkillStatsVO skillstats;

        #endregion

        #region Constructors

        /// <summary>
        /// id, skillid, level and skillcooldown are four adjacent int parameters, so swapping them
        /// compiles without error.
        /// </summary>
        public SkillLevelVO(int id, int skillid, int level, int skillcooldown, float skillduration, float skillrange, SkillStatsVO skillstats)
        {
            this.id = id;
            this.skillid = skillid;
            this.level = level;
            this.skillcooldown = skillcooldown;
            this.skillduration = skillduration;
            this.skillrange = skillrange;
            this.skillstats = skillstats;
        }

        #endregion

        #region Properties

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public int SkillId
        {
            get
            {
                return skillid;
            }
            set
            {
                skillid = value;
            }
        }

        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                level = value;
            }
        }

        public int SkillCooldown
        {
            get
            {
                return skillcooldown;
            }
            set
            {
                skillcooldown = value;
            }
        }

        public float SkillDuration
        {
            get
            {
                return skillduration;
            }
            set
            {
                skillduration = value;
            }
        }

        public float SkillRange
        {
            get
            {
                return skillrange;
            }
            set
            {
                skillrange = value;
            }
        }

        public SkillStatsVO SkillStats
        {
            get
            {
                return skillstats;
            }
        }

        #endregion

    }
}
