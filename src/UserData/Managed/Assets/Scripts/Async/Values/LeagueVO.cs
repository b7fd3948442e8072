/*
 * Immutable record of one league's definition: display name and sort order, thresholds and target
 * league ids for promotion and demotion, PvP cost and base reward, crate rewards by rank, battle
 * duration, environment, coming-soon heroes and a pan duration. Every field is readonly and set
 * once by the constructor, with no validation. LoadGameDataServiceResponseVO exposes the full set
 * as Leagues.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class LeagueVO : IIdentifiableItemVO
    {
        private readonly Int32 id;
        private readonly String displayname;
        private readonly Int32 sortorder;
        private readonly Int32 demotedthreshold;
        private readonly Int32 promotedthreshold;
        /// <summary>
        /// PromoteId and DemoteId are plain integers; nothing here resolves them to other LeagueVO
        /// entries.
        /// </summary>
        private readonly Int32 promoteid;
        private readonly Int32 demoteid;
        private readonly Int32 iconid;
        private readonly ResourcesVO pvpcost;
        /// <summary>
        /// Both lists of Int32, this one and comingsoonheroes, are readonly only as references;
        /// their contents can still be changed through the getters.
        /// </summary>
        private readonly List<Int32> rankcraterewards;
        private readonly Int32 battleduration;
        private readonly ResourcesVO pvpbasereward;
        private readonly Int32 environmentid;
        private readonly List<Int32> comingsoonheroes;
        private readonly float panduration;

        /// <summary>
        /// The thresholds come demoted then promoted, but the ids come promote then demote. All are
        /// Int32, as are id, sortorder and iconid, so a positional mix-up compiles. The same holds
        /// for the two ResourcesVO and the two List&lt;Int32&gt; parameters.
        /// </summary>
        public LeagueVO(Int32 id, String displayname, Int32 sortorder, Int32 demotedthreshold, Int32 promotedthreshold,
                        Int32 promoteid, Int32 demoteid, Int32 iconid, ResourcesVO pvpcost, List<Int32> rankcraterewards,
                        Int32 battleduration, ResourcesVO pvpbasereward, Int32 environmentid, List<Int32> comingsoonheroes,
                        float panduration)
        {
            this.id = id;
            this.displayname = displayname;
            this.sortorder = sortorder;
            this.demotedthreshold = demotedthreshold;
            this.promotedthreshold = promotedthreshold;
            this.promoteid = promoteid;
            this.demoteid = demoteid;
            this.iconid = iconid;
            this.pvpcost = pvpcost;
            this.rankcraterewards = rankcraterewards;
            this.battleduration = battleduration;
            this.pvpbasereward = pvpbasereward;
            this.environmentid = environmentid;
            this.comingsoonheroes = comingsoonheroes;
            this.panduration = panduration;
        }

        public Int32 Id                             { get { return id; } }
        public String DisplayName                   { get { return displayname; } }
        public Int32 SortOrder                      { get { return sortorder; } }
        public Int32 DemotedThreshold               { get { return demotedthreshold; } }
        public Int32 PromotedThreshold              { get { return promotedthreshold; } }
        public Int32 PromoteId                      { get { return promoteid; } }
        public Int32 DemoteId                       { get { return demoteid; } }
        public Int32 IconId                         { get { return iconid; } }
        public ResourcesVO PvPCost                  { get { return pvpcost; } }
        public List<Int32> RankCrateRewards         { get { return rankcraterewards; } }
        public Int32 BattleDuration                 { get { return battleduration; } }
        public ResourcesVO PVPBaseReward            { get { return pvpbasereward; } }
        public Int32 EnvironmentId                  { get { return environmentid; } }
        public List<Int32> ComingSoonHeroes         { get { return comingsoonheroes; } }
        public float PanDuration                    { get { return panduration; } }
    }
}
