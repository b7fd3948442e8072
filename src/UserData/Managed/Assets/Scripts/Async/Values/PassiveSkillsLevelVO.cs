/*
 * Stats for one passive skill at one level: its own id, the PassiveSkillId and Level it belongs
 * to, a duration and a SkillStatsVO. LoadGameDataServiceResponseVO exposes these rows as
 * PassiveSkillsLevel.
 */
using System;

namespace BriroTia
{
    public class PassiveSkillsLevelVO : IIdentifiableItemVO
    {
        private Int32 id;
        private Int32 passiveskillid;
        private Int32 level;
        private float duration;
        /// <summary>
        /// Only the stats object is readonly; id, skill id, level and duration all have public
        /// setters, so an instance shared between holders can be changed by any of them.
        /// </summary>
        private readonly SkillStatsVO passiveskillstats;

        public PassiveSkillsLevelVO(Int32 id, Int32 passiveskillid, Int32 level, float duration,
            SkillStatsVO passiveskillstats)
        {
            this.id = id;
            this.passiveskillid = passiveskillid;
            this.level = level;
            this.duration = duration;
            this.passiveskillstats = passiveskillstats;
        }

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        public Int32 PassiveSkillId
        {
            get { return passiveskillid; }
            set { passiveskillid = value; }
        }
        public Int32 Level
        {
            get { return level; }
            set { level = value; }
        }
        public float Duration
        {
            get { return duration; }
            set { duration = value; }
        }
        public SkillStatsVO PassiveSkillStats                   { get { return passiveskillstats; } }
    }
}
