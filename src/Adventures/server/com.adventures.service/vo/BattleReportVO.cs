/*
 * Bundles fourteen values about an attack, from the attacker's name, level and trophies to stars,
 * destruction percentage and looted resources, fixed by one constructor and read back through
 * get-only properties. No member computes or validates anything, so whatever the caller passes is
 * exactly what readers get. Every field is readonly, yet Heroes, TombStones and LootedResources
 * return the very objects handed in, so changes to their contents stay visible to everyone holding
 * them.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class BattleReportVO
    {
        #region Fields

        private readonly string attackerName;
        private readonly int attackerLevel;
        private readonly int attackerTrophies;
        private readonly int endTime;
        private readonly int defenderTrophiesWon;
        private readonly bool victory;
        private readonly List<int> heroes;
        /// <summary>
        /// Kept as a float while stars is an int; nothing here ties the two together or limits
        /// either to a range.
        /// </summary>
        private readonly float percentageDestroyed;
        private readonly int stars;
        private readonly string attackerId;
        private readonly string id;
        private readonly bool isRevenged;
        private readonly List<TombstoneVO> tombStones;
        private readonly ResourcesVO lootedResources;

        #endregion

        #region Constructors

        /// <summary>
        /// Arguments are stored positionally with no checks; several neighbouring parameters share
        /// a type (the int run from attackerLevel to defenderTrophiesWon, and the strings
        /// attackerId and id), so swapping two of them compiles without error and is stored
        /// silently.
        /// </summary>
        public BattleReportVO(string attackerName, int attackerLevel, int attackerTrophies, int endTime, int defenderTrophiesWon, bool victory, List<int> heroes, float percentageDestroyed, int stars, string attackerId, string id, bool isRevenged, List<TombstoneVO> tombStones, ResourcesVO lootedResources)
        {
            this.attackerName = attackerName;
            this.attackerLevel = attackerLevel;
            this.attackerTrophies = attackerTrophies;
            this.endTime = endTime;
            this.defenderTrophiesWon = defenderTrophiesWon;
            this.victory = victory;
            this.heroes = heroes;
            this.percentageDestroyed = percentageDestroyed;
            this.stars = stars;
            this.attackerId = attackerId;
            this.id = id;
            this.isRevenged = isRevenged;
            this.tombStones = tombStones;
            this.lootedResources = lootedResources;
        }

        #endregion

        #region Properties

        public string AttackerName          { get { return attackerName; } }
        public int AttackerLevel            { get { return attackerLevel; } }
        public int AttackerTrophies         { get { return attackerTrophies; } }
        public int EndTime                  { get { return endTime; } }
        public int DefenderTrophiesWon      { get { return defenderTrophiesWon; } }
        public bool Victory                 { get { return victory; } }
        public List<int> Heroes             { get { return heroes; } }
        public float PercentageDestroyed    { get { return percentageDestroyed; } }
        public int Stars                    { get { return stars; } }
        public string AttackerId            { get { return attackerId; } }
        public string Id                    { get { return id; } }
        public bool IsRevenged              { get { return isRevenged; } }
        public List<TombstoneVO> TombStones { get { return tombStones; } }
        public ResourcesVO LootedResources  { get { return lootedResources; } }

        #endregion
    }
}
