/*
 * Request payload carrying both a hero id and a UserHeroVO, fixed at construction.
 */
using System;

namespace BriroTia
{
    public class MarkHeroAsSeenServiceRequestVO : IServiceRequestVO
    {
        private readonly Int32 heroid;
        private readonly UserHeroVO hero;

        /// <summary>
        /// The id and the hero object are stored separately, and nothing here checks that they
        /// refer to the same hero.
        /// </summary>
        public MarkHeroAsSeenServiceRequestVO(Int32 heroid, UserHeroVO hero)
        {
            this.heroid = heroid;
            this.hero = hero;
        }

        public Int32 HeroId                             { get { return heroid; } }
        public UserHeroVO Hero                          { get { return hero; } }
    }
}
