/*
 * Holds the attack figures for one projectile setup: the ProjectileVO it fires, the attack type,
 * rate, delay, damage value, speed, an area-of-effect range list and multiplier, and how many
 * projectiles go out per emission. Every field can be changed through a matching property. The
 * constructor copies each argument straight into its field without checks, so callers are
 * responsible for the values being sensible.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class ProjectileStatsVO
    {

        #region Fields

        /// <summary>
        /// A shared reference to the projectile's asset and effect ids. Setting Projectile swaps it
        /// without touching the other stats.
        /// </summary>
        private ProjectileVO projectile;

        private AttackType attacktype;

        private float attackrate;

        private float attackdelay;

        private float attackvalue;

        private float speed;

        /// <summary>
        /// The list reference is stored as passed, so the caller and this object see the same list.
        /// Its length and the meaning of each entry are not fixed by this class.
        /// </summary>
        private List<float> aoerange;

        private float aoemultiplier;

        /// <summary>
        /// An int with no lower bound applied, so zero or negative values are stored as given.
        /// </summary>
        private int numberofprojectilesbyemission;

        #endregion

        #region Constructors

        /// <summary>
        /// Arguments map one to one onto fields in declaration order. Four adjacent float
        /// parameters (rate, delay, value and speed) mean a swapped argument still compiles.
        /// </summary>
        public ProjectileStatsVO(ProjectileVO projectile, AttackType attacktype, float attackrate, float attackdelay, float attackvalue, float speed, List<float> aoerange, float aoemultiplier, int numberofprojectilesbyemission)
        {
            this.projectile = projectile;
            this.attacktype = attacktype;
            this.attackrate = attackrate;
            this.attackdelay = attackdelay;
            this.attackvalue = attackvalue;
            this.speed = speed;
            this.aoerange = aoerange;
            this.aoemultiplier = aoemultiplier;
            this.numberofprojectilesbyemission = numberofprojectilesbyemission;
        }

        #endregion

        #region Properties

        public ProjectileVO Projectile
        {
            get
            {
                return projectile;
            }
            set
            {
                projectile = value;
            }
        }

        public AttackType AttackType
        {
            get
            {
                return attacktype;
            }
            set
            {
                attacktype = value;
            }
        }

        public float AttackRate
        {
            get
            {
                return attackrate;
            }
            set
            {
                attackrate = value;
            }
        }

        public float AttackDelay
        {
            get
            {
                return attackdelay;
            }
            set
            {
                attackdelay = value;
            }
        }

        public float AttackValue
        {
            get
            {
                return attackvalue;
            }
            set
            {
                attackvalue = value;
            }  
        }

        public float Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }

        public List<float> AOERange
        {
            get
            {
                return aoerange;
            }
            set
            {
                aoerange = value;
            }
        }

        public float AOEMultiplier
        {
            get
            {
                return aoemultiplier;
            }
            set
            {
                aoemultiplier = value;
            }
        }

        public int NumberOfProjectilesByEmission
        {
            get
            {
                return numberofprojectilesbyemission;
            }
            set
            {
                numberofprojectilesbyemission = value;
            }
        }

        #endregion

    }
}
