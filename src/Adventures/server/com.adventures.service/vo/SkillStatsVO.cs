/*
 * An immutable bundle of skill figures: health, a timer, an attack value, a hit amount, a
 * projectile id, a distance, an area-of-effect multiplier with a minimum and maximum range, a
 * percentage, an attack speed, a speed, a value object id and a level. All fourteen fields are
 * readonly and exposed through getters only, so a built instance never changes and can be shared.
 * SkillLevelVO holds one through a readonly reference.
 */
namespace BriroTia
{
    public class SkillStatsVO
    {
        #region Fields

        private readonly int health;

        private readonly float timer;

        private readonly int attackvalue;

        private readonly int hitamount;

        /// <summary>
        /// Kept as an int id rather than a ProjectileVO reference, so this class does no lookup.
        /// </summary>
        private readonly int projectileid;

        private readonly float distance;

        private readonly float aoemultiplier;

        /// <summary>
        /// The minimum and maximum are stored separately with no ordering check, so a minimum above
        /// the maximum is accepted. ProjectileStatsVO, by contrast, keeps its area range as a list.
        /// </summary>
        private readonly float aoerangemin;

        private readonly float aoerangemax;

        /// <summary>
        /// Stored as a raw float. The scale it uses is not fixed by this class.
        /// </summary>
        private readonly float percentage;

        private readonly float attackspeed;

        private readonly float speed;

        private readonly int valueobjectid;

        /// <summary>
        /// SkillLevelVO also has a level. The two are set independently, and nothing here keeps
        /// them equal.
        /// </summary>
        private readonly int level;

        #endregion

        #region Constructors

        /// <summary>
        /// Fourteen positional parameters that mix ints and floats in field order. Because an int
        /// converts implicitly to float, passing an int where a float belongs compiles without
        /// warning.
        /// </summary>
        public SkillStatsVO(int health, float timer, int attackvalue, int hitamount, int projectileid, float distance, float aoemultiplier, float aoerangemin, float aoerangemax, float percentage, float attackspeed, float speed, int valueobjectid, int level)
        {
            this.health = health;
            this.timer = timer;
            this.attackvalue = attackvalue;
            this.hitamount = hitamount;
            this.projectileid = projectileid;
            this.distance = distance;
            this.aoemultiplier = aoemultiplier;
            this.aoerangemin = aoerangemin;
            this.aoerangemax = aoerangemax;
            this.percentage = percentage;
            this.attackspeed = attackspeed;
            this.speed = speed;
            this.valueobjectid = valueobjectid;
            this.level = level;
        }

        #endregion

        #region Properties

        public int Health
        {
            get
            {
                return health;
            }
        }

        public float Timer
        {
            get
            {
                return timer;
            }
        }

        public int AttackValue
        {
            get
            {
                return attackvalue;
            }
        }

        public int HitAmount
        {
            get
            {
                return hitamount;
            }
        }

        public int ProjectileId
        {
            get
            {
                return projectileid;
            }
        }

        public float Distance
        {
            get
            {
                return distance;
            }
        }

        public float AOEMultiplier
        {
            get
            {
                return aoemultiplier;
            }
        }

        public float AOERangeMin
        {
            get
            {
                return aoerangemin;
            }
        }

        public float AOERangeMax
        {
            get
            {
                return aoerangemax;
            }
        }

        public float Percentage
        {
            get
            {
                return percentage;
            }
        }

        public float AttackSpeed
        {
            get
            {
                return attackspeed;
            }
        }

        public float Speed
        {
            get
            {
                return speed;
            }
        }

        public int ValueObjectId
        {
            get
            {
                return valueobjectid;
            }
        }

        public int Level
        {
            get
            {
                return level;
            }
        }

        #endregion

    }
}
