/*
 * Shows details of one building. Init stores the VO, and OnActivated fills the level, type,
 * description and icon, then builds stat rows chosen by the building's type flags. OnActivated
 * also sets the upgrade hint text for that type. The type branches are tested in order: Turret or
 * MainBuilding first, then Trap, then a plain Wall, so a type carrying several flags takes the
 * first branch it matches. OnDeactivated destroys every row it tracked and empties the list, so
 * each activation starts from no rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class ColonyBuildingInfoPanelContent : BasePopupContent
    {
        [Inject]
        private GlobalResourcesManager globalResources { get; set; }

        [Inject]
        private BuildingStatsItem.Factory buildingStatsItemfactory { get; set; }

        [SerializeField]
        private RectTransform           statsItemContainer;

        [SerializeField]
        private RagnaUIText             mothershipUpgrade;

        [SerializeField]
        private RagnaUIText             typeBuildingLabel;

        [SerializeField]
        private RagnaUIText             descriptionLabel;

        [SerializeField]
        private RagnaUIText             levelLabel;

        [SerializeField]
        private RawImage                icon;

        [SerializeField]
        private GameObject              upgradeBox;

        private BuildingVO              buildingVO;

        /// <summary>
        /// Holds each stat row added to the container so that OnDeactivated can destroy it; without
        /// this, rows would pile up across activations.
        /// </summary>
        private IList<BuildingStatsItem>    buildingStatsItemList = new List<BuildingStatsItem>();





        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();

            levelLabel.text = buildingVO.Level.ToString();

            typeBuildingLabel.text = buildingVO.BuildingTemplate.TypeDescription.ToLocalizedString();

            descriptionLabel.text = buildingVO.Description.ToLocalizedString();

            icon.texture = globalResources.GetResourceById<Texture2D>(buildingVO.BuildingTemplate.IconId);

            BuildingStatsItem buildingStats;

            buildingStats = buildingStatsItemfactory.Create();
            buildingStats.SetStyle(BuildingStatsItem.StatItemStyle.Panel);

            //Turret / MainBuilding
            if((buildingVO.Type & (BuildingType.Turret | BuildingType.MainBuilding)) > 0)
            {
                // A building in this branch gets stat rows only when AttackValue is above 0, and
                // the HP row always comes first. The outer test uses a mask greater than 0, so
                // either flag is enough to enter.
                if(buildingVO.AttackValue > 0)
                {
                    buildingStats = buildingStatsItemfactory.Create();
                    buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_hp"], "RC_GENERAL_PANEL_009".ToLocalizedString(), buildingVO.Health, 0, false, false);
                    buildingStats.transform.SetParent(statsItemContainer, false);
                    buildingStatsItemList.Add(buildingStats);

                    //Exclusivo para spawners
                    if((buildingVO.Type & BuildingType.Spawning) == BuildingType.Spawning)
                    {
                        buildingStats = buildingStatsItemfactory.Create();
                        // A spawning building shows its detection range in place of the damage
                        // rows. DetectionRange must hold at least one entry, and its last entry is
                        // the one shown.
                        buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_rng"], "RC_GENERAL_PANEL_182".ToLocalizedString(), buildingVO.DetectionRange[buildingVO.DetectionRange.Count - 1], 0, false, false);
                        buildingStats.transform.SetParent(statsItemContainer, false);
                        buildingStatsItemList.Add(buildingStats);
                    }
                    else
                    {
                        buildingStats = buildingStatsItemfactory.Create();
                        buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_dmg"], "RC_GENERAL_PANEL_091".ToLocalizedString(), buildingVO.AttackValue, 0, false, false);
                        buildingStats.transform.SetParent(statsItemContainer, false);
                        buildingStatsItemList.Add(buildingStats);

                        buildingStats = buildingStatsItemfactory.Create();
                        // DPS is AttackValue times the reciprocal of AttackRate; with
                        // floating-point values, 40 and 0.5 give 40 × 2 = 80. This row is built
                        // before the AttackRate > 0 check further down.
                        buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_dps"], "RC_GENERAL_PANEL_011".ToLocalizedString(), buildingVO.AttackValue * (1 / buildingVO.AttackRate), 0, false, false);
                        buildingStats.transform.SetParent(statsItemContainer, false);
                        buildingStatsItemList.Add(buildingStats);

                        if(buildingVO.AOEMultiplier > 0)
                        {
                            buildingStats = buildingStatsItemfactory.Create();
                            // Area damage is the multiplier times the base attack, e.g. 0.5 × 40 =
                            // 20, and the row appears only for a positive multiplier.
                            buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_area_dmg"], "RC_GENERAL_PANEL_097".ToLocalizedString(), (buildingVO.AOEMultiplier * buildingVO.AttackValue), 0, false, false);
                            buildingStats.transform.SetParent(statsItemContainer, false);
                            buildingStatsItemList.Add(buildingStats);
                        }

                        if(buildingVO.AttackRate > 0)
                        {
                            buildingStats = buildingStatsItemfactory.Create();
                            // The rate row shows the reciprocal of AttackRate, e.g. 0.5 shows 2;
                            // the guard above keeps this division off zero.
                            buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_rate"], "RC_GENERAL_PANEL_092".ToLocalizedString(), 1 / buildingVO.AttackRate, 0, false, false);
                            buildingStats.transform.SetParent(statsItemContainer, false);
                            buildingStatsItemList.Add(buildingStats);
                        }

                        buildingStats = buildingStatsItemfactory.Create();
                        // AttackRange must be non-empty; its last entry is shown.
                        buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_rng"], "RC_GENERAL_PANEL_012".ToLocalizedString(), buildingVO.AttackRange[buildingVO.AttackRange.Count - 1], 0, false, false);
                        buildingStats.transform.SetParent(statsItemContainer, false);
                        buildingStatsItemList.Add(buildingStats);
                    }
                }

                // The MainBuilding text requires exact equality, so a type combining MainBuilding
                // with Turret fails this test, matches the Turret bit, and gets the turret text.
                if(buildingVO.Type == BuildingType.MainBuilding)
                {
                    mothershipUpgrade.text = "RC_GENERAL_PANEL_288".ToLocalizedString();
                }
                else if((buildingVO.Type & BuildingType.Turret) == BuildingType.Turret)
                {
                    mothershipUpgrade.text = "RC_GENERAL_PANEL_290".ToLocalizedString();
                }
            }
            else if((buildingVO.Type & BuildingType.Trap) == BuildingType.Trap)
            {
                // A trap that also carries the Wall flag shows only HP; any other trap shows
                // damage, attack range and detection range.
                if((buildingVO.Type & BuildingType.Wall) == BuildingType.Wall)
                {
                    buildingStats = buildingStatsItemfactory.Create();
                    buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_hp"], "RC_GENERAL_PANEL_009".ToLocalizedString(), buildingVO.Health, 0, false, false);
                    buildingStats.transform.SetParent(statsItemContainer, false);
                    buildingStatsItemList.Add(buildingStats);
                }
                else
                {
                    buildingStats = buildingStatsItemfactory.Create();
                    buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_dmg"], "RC_GENERAL_PANEL_091".ToLocalizedString(), buildingVO.AttackValue, 0, false, false);
                    buildingStats.transform.SetParent(statsItemContainer, false);
                    buildingStatsItemList.Add(buildingStats);

                    buildingStats = buildingStatsItemfactory.Create();
                    buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_rng"], "RC_GENERAL_PANEL_012".ToLocalizedString(), buildingVO.AttackRange[buildingVO.AttackRange.Count - 1], 0, false, false);
                    buildingStats.transform.SetParent(statsItemContainer, false);
                    buildingStatsItemList.Add(buildingStats);

                    buildingStats = buildingStatsItemfactory.Create();
                    // Detection range reuses the range icon, and only its label tells it apart
                    // from attack range.
                    buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_rng"], "RC_GENERAL_PANEL_182".ToLocalizedString(), buildingVO.DetectionRange[buildingVO.DetectionRange.Count - 1], 0, false, false);
                    buildingStats.transform.SetParent(statsItemContainer, false);
                    buildingStatsItemList.Add(buildingStats);
                }

                mothershipUpgrade.text = "RC_GENERAL_PANEL_291".ToLocalizedString();
            }
            //Wall
            else if(buildingVO.Type == BuildingType.Wall)
            {
                // Only a type equal to Wall alone lands here. A Wall combined with other non-trap
                // flags, like any unmatched type, adds no rows and leaves the upgrade text as it
                // was.
                buildingStats = buildingStatsItemfactory.Create();
                buildingStats.Init(globalResources.AssetResources.Icons["rc_ui_icon_stat_hp"], "RC_GENERAL_PANEL_009".ToLocalizedString(), buildingVO.Health, 0, false, false);
                buildingStats.transform.SetParent(statsItemContainer, false);
                buildingStatsItemList.Add(buildingStats);

                mothershipUpgrade.text = "RC_GENERAL_PANEL_289".ToLocalizedString();
            }
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            // Rows are destroyed and the list cleared, so the next OnActivated builds a fresh set
            // instead of adding to old rows.
            for(int i = 0; i < buildingStatsItemList.Count; i++)
            {
                Destroy(buildingStatsItemList[i].gameObject);
            }

            buildingStatsItemList.Clear();
        }

        /// <summary>
        /// Must be called before OnActivated, which reads buildingVO straight away.
        /// </summary>
        public void Init(BuildingVO buildingVO)
        {
            this.buildingVO = buildingVO;
        }
    }
}
