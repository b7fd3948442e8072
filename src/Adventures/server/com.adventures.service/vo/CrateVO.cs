/*
 * Describes one crate kind through seventeen readonly values set by a single constructor and read
 * through get-only properties, covering cost, purchase flag, reward and rarity lists, asset and
 * icon ids, open time, CrateType and league id. Nothing is derived or validated, and every
 * List<int> is the caller's own list, shared rather than copied.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class CrateVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;
        private readonly ResourcesVO cost;
        private readonly bool isPurchasable;
        private readonly string name;
        /// <summary>
        /// rewards, sc1Reward, sc2Reward, hcReward, rarities and forcedHeroes are separate lists;
        /// this class does not require them to have matching lengths or order.
        /// </summary>
        private readonly List<int> rewards;
        private readonly int sortOrder;
        private readonly int totalTokens;
        private readonly List<int> sc1Reward;
        private readonly List<int> sc2Reward;
        private readonly List<int> hcReward;
        private readonly List<int> rarities;
        private readonly int prefabAssetId;
        private readonly int iconId;
        private readonly List<int> forcedHeroes;
        private readonly int openTime;
        private readonly CrateType type;
        private readonly int leagueId;

        #endregion

        #region Constructors

        /// <summary>
        /// Arguments are assigned positionally without checks; six parameters share the type
        /// List&lt;int&gt;, so passing sc1Reward where sc2Reward belongs compiles and is stored
        /// silently.
        /// </summary>
        public CrateVO(int id, ResourcesVO cost, bool isPurchasable, string name, List<int> rewards, int sortOrder, int totalTokens, List<int> sc1Reward, List<int> sc2Reward, List<int> hcReward, List<int> rarities, int prefabAssetId, int iconId, List<int> forcedHeroes, int openTime, CrateType type, int leagueId)
        {
            this.id = id;
            this.cost = cost;
            this.isPurchasable = isPurchasable;
            this.name = name;
            this.rewards = rewards;
            this.sortOrder = sortOrder;
            this.totalTokens = totalTokens;
            this.sc1Reward = sc1Reward;
            this.sc2Reward = sc2Reward;
            this.hcReward = hcReward;
            this.rarities = rarities;
            this.prefabAssetId = prefabAssetId;
            this.iconId = iconId;
            this.forcedHeroes = forcedHeroes;
            this.openTime = openTime;
            this.type = type;
            this.leagueId = leagueId;
        }

        #endregion

        #region Properties

        public int Id                 { get { return id; } }
        public ResourcesVO Cost       { get { return cost; } }
        public bool IsPurchasable     { get { return isPurchasable; } }
        public string Name            { get { return name; } }
        public List<int> Rewards      { get { return rewards; } }
        public int SortOrder          { get { return sortOrder; } }
        public int TotalTokens        { get { return totalTokens; } }
        public List<int> SC1Reward    { get { return sc1Reward; } }
        public List<int> SC2Reward    { get { return sc2Reward; } }
        public List<int> HCReward     { get { return hcReward; } }
        public List<int> Rarities     { get { return rarities; } }
        public int PrefabAssetId      { get { return prefabAssetId; } }
        public int IconId             { get { return iconId; } }
        public List<int> ForcedHeroes { get { return forcedHeroes; } }
        /// <summary>
        /// A bare int with no unit or range enforced here.
        /// </summary>
        public int OpenTime           { get { return openTime; } }
        /// <summary>
        /// CrateType is a plain enum, so a Type outside Crown, PVE and PVO can still be stored if
        /// an int is cast.
        /// </summary>
        public CrateType Type         { get { return type; } }
        public int LeagueId           { get { return leagueId; } }

        #endregion
    }
}
