/*
 * Read-only snapshot of level progress: current xp, level, the experience needed for the next
 * level and a ResourcesVO reward, all fixed at construction.
 */
using System;

namespace BriroTia
{
    public class LevelInfosVO
    {
        private readonly Int32 xp;
        private readonly Int32 level;
        private readonly Int32 experienceneededfornextlevel;
        private readonly ResourcesVO reward;

        /// <summary>
        /// No relation between xp and experienceneededfornextlevel is enforced; both are stored
        /// exactly as passed.
        /// </summary>
        public LevelInfosVO(Int32 xp, Int32 level, Int32 experienceneededfornextlevel, ResourcesVO reward)
        {
            this.xp = xp;
            this.level = level;
            this.experienceneededfornextlevel = experienceneededfornextlevel;
            this.reward = reward;
        }

        public Int32 XP                                         { get { return xp; } }
        public Int32 Level                                      { get { return level; } }
        public Int32 ExperienceNeededForNextLevel               { get { return experienceneededfornextlevel; } }
        public ResourcesVO Reward                               { get { return reward; } }
    }
}
