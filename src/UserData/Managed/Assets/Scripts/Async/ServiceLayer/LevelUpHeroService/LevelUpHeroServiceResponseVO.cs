/*
 * Response payload for the hero level-up service, holding only a hero id fixed at construction.
 */
using System;

namespace BriroTia
{
    public class LevelUpHeroServiceResponseVO : IServiceResponseVO
    {
        private readonly Int32 heroid;

        public LevelUpHeroServiceResponseVO(Int32 heroid)
        {
            this.heroid = heroid;
        }

        public Int32 HeroId                 { get { return heroid; } }
    }
}
