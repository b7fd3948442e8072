/*
 * Bundles twenty values describing a battle setup: defender details, the UserMapVO, trophy gain
 * and loss, minion and stone ids with levels, lootable resources, defending heroes and reward
 * data. All fields but duration are readonly and set once by the constructor; Duration is the only
 * property with a setter, so it is the one value that can change after construction. Map,
 * LootableResources and DefensiveUserHeroList return the objects handed in, not copies.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class BattleVO
    {
        #region Fields

        private readonly string defenderName;
        private readonly UserMapVO map;
        private readonly int scoutTime;
        private readonly int defenderTrophies;
        private readonly int potentialTrophiesGain;
        private readonly int potentialTrophiesLoss;
        private readonly int environmentId;
        private readonly int defensiveMinionsId;
        private readonly int defensiveMinionsLevel;
        private readonly ResourcesVO lootableResources;
        private readonly int pveMapId;
        /// <summary>
        /// Left writable, unlike every other field here, so the Duration setter can overwrite the
        /// value passed to the constructor.
        /// </summary>
        private int duration;
        private readonly int defensiveMinionStoneId;
        private readonly int defensiveStoneLevel;
        private readonly int offensiveMinionStoneId;
        private readonly int offensiveStoneLevel;
        private readonly List<UserHeroVO> defensiveUserHeroList;
        private readonly int rewardHeroId;
        private readonly int rewardTokenAmount;
        /// <summary>
        /// A float, while duration and scoutTime are ints; the class converts between none of them.
        /// </summary>
        private readonly float panDuration;

        #endregion

        #region Constructors

        /// <summary>
        /// Copies arguments positionally with no checks; long runs of int parameters, such as
        /// pveMapId and duration or the four stone id and level values, mean a swapped argument
        /// compiles and is stored silently.
        /// </summary>
        public BattleVO(string defenderName, UserMapVO map, int scoutTime, int defenderTrophies, int potentialTrophiesGain, int potentialTrophiesLoss, int environmentId, int defensiveMinionsId, int defensiveMinionsLevel, ResourcesVO lootableResources, int pveMapId, int duration, int defensiveMinionStoneId, int defensiveStoneLevel, int offensiveMinionStoneId, int offensiveStoneLevel, List<UserHeroVO> defensiveUserHeroList, int rewardHeroId, int rewardTokenAmount, float panDuration)
        {
            this.defenderName = defenderName;
            this.map = map;
            this.scoutTime = scoutTime;
            this.defenderTrophies = defenderTrophies;
            this.potentialTrophiesGain = potentialTrophiesGain;
            this.potentialTrophiesLoss = potentialTrophiesLoss;
            this.environmentId = environmentId;
            this.defensiveMinionsId = defensiveMinionsId;
            this.defensiveMinionsLevel = defensiveMinionsLevel;
            this.lootableResources = lootableResources;
            this.pveMapId = pveMapId;
            this.duration = duration;
            this.defensiveMinionStoneId = defensiveMinionStoneId;
            this.defensiveStoneLevel = defensiveStoneLevel;
            this.offensiveMinionStoneId = offensiveMinionStoneId;
            this.offensiveStoneLevel = offensiveStoneLevel;
            // The caller's list is stored as is, so adding or removing heroes through that list
            // later also changes DefensiveUserHeroList.
            this.defensiveUserHeroList = defensiveUserHeroList;
            this.rewardHeroId = rewardHeroId;
            this.rewardTokenAmount = rewardTokenAmount;
            this.panDuration = panDuration;
        }

        #endregion

        #region Properties

        public string DefenderName                    { get { return defenderName; } }
        public UserMapVO Map                          { get { return map; } }
        public int ScoutTime                          { get { return scoutTime; } }
        public int DefenderTrophies                   { get { return defenderTrophies; } }
        /// <summary>
        /// Gain and loss are two separate stored numbers; neither is computed from DefenderTrophies
        /// here, so any consistency between them is up to the caller.
        /// </summary>
        public int PotentialTrophiesGain              { get { return potentialTrophiesGain; } }
        public int PotentialTrophiesLoss              { get { return potentialTrophiesLoss; } }
        public int EnvironmentId                      { get { return environmentId; } }
        public int DefensiveMinionsId                 { get { return defensiveMinionsId; } }
        public int DefensiveMinionsLevel              { get { return defensiveMinionsLevel; } }
        public ResourcesVO LootableResources          { get { return lootableResources; } }
        public int PveMapId                           { get { return pveMapId; } }
        /// <summary>
        /// Changing this through the setter alters only this value; no other field is recomputed
        /// from it.
        /// </summary>
        public int Duration                           { get { return duration; } set { duration = value; } }
        public int DefensiveMinionStoneId             { get { return defensiveMinionStoneId; } }
        public int DefensiveStoneLevel                { get { return defensiveStoneLevel; } }
        public int OffensiveMinionStoneId             { get { return offensiveMinionStoneId; } }
        public int OffensiveStoneLevel                { get { return offensiveStoneLevel; } }
        public List<UserHeroVO> DefensiveUserHeroList { get { return defensiveUserHeroList; } }
        public int RewardHeroId                       { get { return rewardHeroId; } }
        public int RewardTokenAmount                  { get { return rewardTokenAmount; } }
        public float PanDuration                      { get { return panDuration; } }

        #endregion
    }
}
