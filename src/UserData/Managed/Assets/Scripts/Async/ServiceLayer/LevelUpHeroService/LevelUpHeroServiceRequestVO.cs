/*
 * Request payload for levelling up a hero, holding the hero id and a flag about missing resources,
 * both fixed at construction.
 */
using System;

namespace BriroTia
{
    public class LevelUpHeroServiceRequestVO : IServiceRequestVO
    {
        private readonly Int32 heroid;
        private readonly Boolean convertmissingresources;

        public LevelUpHeroServiceRequestVO(Int32 heroid, Boolean convertmissingresources)
        {
            this.heroid = heroid;
            this.convertmissingresources = convertmissingresources;
        }

        public Int32 HeroId                 { get { return heroid; } }
        /// <summary>
        /// The flag is only carried here; nothing in this type acts on it.
        /// </summary>
        public Boolean ConvertMissingResources  { get { return convertmissingresources; } }
    }
}
