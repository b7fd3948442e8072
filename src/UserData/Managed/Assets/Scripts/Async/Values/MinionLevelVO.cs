/*
 * Immutable stats for one minion at one level, tied to a minion through the MinionId and Level
 * pair and identified by its own id. They cover health, attack timing and value, detection and
 * attack ranges, area-effect settings, movement speed and projectile settings.
 * LoadGameDataServiceResponseVO exposes these rows as MinionsLevel. All fields are readonly and
 * set once by the constructor, without checks.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class MinionLevelVO : IIdentifiableItemVO
    {
        private readonly Int32 id;
        private readonly Int32 minionid;
        private readonly Int32 level;
        private readonly Int32 health;
        private readonly float attackrate;
        private readonly float attackdelay;
        private readonly Int32 attackvalue;
        /// <summary>
        /// The three ranges are lists rather than single values, and readonly fixes only the list
        /// reference; their contents can still be changed through the getters, and the number of
        /// elements is not checked here.
        /// </summary>
        private readonly List<float> detectionrange;
        private readonly List<float> attackrange;
        private readonly float aoemultiplier;
        private readonly List<float> aoerange;
        private readonly float speed;
        /// <summary>
        /// Projectile speed is an Int32 while movement speed is a float, so fractional projectile
        /// speeds cannot be stored here.
        /// </summary>
        private readonly Int32 projectilespeed;
        private readonly Int32 numberofprojectilesbyemission;

        /// <summary>
        /// Several neighbouring parameters share a type: attackrate and attackdelay are both float,
        /// detectionrange and attackrange are both List&lt;float&gt;, and projectilespeed and
        /// numberofprojectilesbyemission are both Int32. A positional mix-up among them compiles
        /// silently.
        /// </summary>
        public MinionLevelVO(Int32 id, Int32 minionid, Int32 level, Int32 health, float attackrate, float attackdelay,
            Int32 attackvalue, List<float> detectionrange, List<float> attackrange, float aoemultiplier, List<float> aoerange,
            float speed, Int32 projectilespeed, Int32 numberofprojectilesbyemission)
        {
            this.id = id;
            this.minionid = minionid;
            this.level = level;
            this.health = health;
            this.attackrate = attackrate;
            this.attackdelay = attackdelay;
            this.attackvalue = attackvalue;
            this.detectionrange = detectionrange;
            this.attackrange = attackrange;
            this.aoemultiplier = aoemultiplier;
            this.aoerange = aoerange;
            this.speed = speed;
            this.projectilespeed = projectilespeed;
            this.numberofprojectilesbyemission = numberofprojectilesbyemission;
        }

        public Int32 Id                                         { get { return id; } }
        public Int32 MinionId                                   { get { return minionid; } }
        public Int32 Level                                      { get { return level; } }
        public Int32 Health                                     { get { return health; } }
        public float AttackRate                                 { get { return attackrate; } }
        public float AttackDelay                                { get { return attackdelay; } }
        public Int32 AttackValue                                { get { return attackvalue; } }
        public List<float> DetectionRange                       { get { return detectionrange; } }
        public List<float> AttackRange                          { get { return attackrange; } }
        public float AOEMultiplier                              { get { return aoemultiplier; } }
        public List<float> AOERange                             { get { return aoerange; } }
        public float Speed                                      { get { return speed; } }
        public Int32 ProjectileSpeed                            { get { return projectilespeed; } }
        public Int32 NumberOfProjectilesByEmission              { get { return numberofprojectilesbyemission; } }
    }
}
