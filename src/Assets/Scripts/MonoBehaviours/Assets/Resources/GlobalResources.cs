/*
 * Holds Inspector-assigned prefab and sprite references that outlive scene loads: battle
 * indicators, health bars, list and grid items, popup shells and the contents shown inside them.
 * Other code reads the public fields directly. The only logic is a name-to-sprite lookup that is
 * built from the serialized icon list on the first read of Icons and reused afterwards. Awake
 * marks the object to survive scene changes, so these references stay reachable for the whole
 * session.
 */
using Zendenor.Heimdall;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BriroTia
{
    public class GlobalResources : MonoBehaviour
    {
        /// <summary>
        /// Source list for Icons, filled in the Inspector; empty (null) slots are allowed and are
        /// skipped when the lookup is built.
        /// </summary>
        [SerializeField]
        private List<Sprite> iconsSprites;
        /// <summary>
        /// Cache for Icons; it stays null until the first read, so changes to iconsSprites after
        /// that read are not reflected.
        /// </summary>
        private Dictionary<string, Sprite> icons;
        public Dictionary<string, Sprite> Icons
        {
            get
            {
                // A null cache means Icons has not been read yet, so the dictionary is built once
                // and then returned as is.
                if (icons == null)
                {
                    icons = new Dictionary<string, Sprite>();
                    // Walks the serialized list in order; for example, sprites named "gold" and
                    // "gems" plus one empty slot give a two-entry dictionary.
                    for (int i = 0; i < iconsSprites.Count; i++)
                    {
                        if (iconsSprites[i] != null)
                        {
                            // Keys are the sprite asset names; Dictionary.Add throws
                            // ArgumentException if two sprites in the list share a name.
                            icons.Add(iconsSprites[i].name, iconsSprites[i]);
                        }
                    }
                }
                return icons;
            }
        }

        /// <summary>
        /// Public prefab and component references assigned in the Inspector; nothing here checks
        /// them, so an unassigned field stays null for every caller.
        /// </summary>
        public ArtilleryProjectileZoneIndicator artilleryProjectileZoneIndicator;
        public BuildingSelection buildingSelectionIndicator;

        public FPSCounter fpsCounter;
        public RecordingTool recordingTool;

        public HeroButton heroButtonPrefab;
        public SkillButton skillButtonPrefab;

        public BuildingSlot Slot;
        public Tombstone Tombstone;


        public GameObject defensiveHeroIndicator;
        public BuildingHealthBar buildingHealthBar;
        public ColonyBuildingHealthBar colonyBuildingHealthBar;
        public HeroHealthBar heroHealthBar;
        public GeneralHealthBar generalHealthBar;
        public FloatingText floatingText;

        public MapBehaviour MapTemplate;

        public BuildingListItem buildingListItem;
        public TopPlayerListItem topPlayerListItem;
        public LeaderBoardPlayerListItem leaderBoardPlayerListItem;
        public BattleReportListItem battleReportListItem;
        public InvestedResourcesListItem investedResourcesListItem;
        public BuildingStatsItem buildingStatsGridListItem;
        public LevelUpUnlockGridItem levelUpUnlockGridItem;
        public LevelUpPlayerUnlockGridItem levelUpPlayerUnlockGridItem;
        public HeroInfoItem heroInfoItem;
        public LeagueInfoItem leagueInfoItem;
        public HeroUnlockItem heroUnlockItem;
        public DailyRewardListItem dailyRewardListItem;
        public StructureInfoItem structureInfoItem;
        public StructureStatusInfosComponent structureStatusInfosComponent;
        public CrateInfoItem crateInfoItem;
        public CrateToolTypeItem crateToolTypeItem;
        public BoosterInfoItem boosterInfoItem;
        public PackInfoItem packInfoItem;
        public RewardItem rewardItem;
        public HeroLeftInfoItem heroLeftInfoItem;
        public CurrencyLeftInfoItem currencyLeftInfoItem;
        public RewardListItem rewardListItem;
        public QuestListItem questListItem;
        public OperationListItem operationListItem;
        public ChatMessageItem chatMessageItem;
        public PVEMissionItem PVEMissionItem;


        /// <summary>
        /// The four popup shell prefabs; the content fields below are grouped under Headers by the
        /// shell kind named in each Header.
        /// </summary>
        public FullScreenPopup fullScreenPopupPrefab;
        public PanelPopup panelPopupPrefab;
        public SmallPopup smallPopupPrefab;
        public SpecialPopup specialPopupPrefab;

        /// <summary>
        /// Header only adds a label in the Inspector; it changes neither serialization nor runtime
        /// behavior.
        /// </summary>
        [Header("UI")]
        public Sprite[] resourcesIcon;
        public Sprite[] heroRarityBackground;
        public ContextMenu contextMenu;
        public BuildingInformationItem buildingInformationItem;
        public GameObject structureResourceIcon;


        [Header("Small Popups")]
        public StartSeasonSmallContent startSeasonSmallContent;
        public InfoSmallContent infoPopupContent;
        public DownloadSmallContent downloadPopupContent;
        public DestroyBuildingSmallContent destroyBuildingSmallContent;
        public TestYourDefensesSmallContent testYourDefensesSmallContent;
        public SpeedUpStructureSmallContent speedUpStructureSmallContent;
        public ConvertResourcesSmallContent convertResourcesSmallContent;
        public WorkerBusySmallContent workerBusySmallContent;
        public SeasonEndSmallContent seasonEndSmallContent;
        public PurchaseHCSmallContent purchaseHCSmallContent;
        public NewStandingsSmallContent newStandingsSmallContent;
        public CrateInfosSmallContent crateInfosSmallContent;
        public NoCrateRewardWarningSmallContent noCrateRewardWarningSmallContent;
        public VictoryCapReachedSmallContent victoryCapReachedSmallContent;
        public ShieldWarningSmallContent shieldWarningSmallContent;
        public MaintenanceSmallContent maintenancePopupContent;
        public UpdateSmallContent updateSmallContent;
        public RateAppSmallContent rateAppSmallContent;
        public VIPSmallContent vipSmallContent;

        [Header("Panel Popups")]
        public LeaderboardPanelContent leaderboardPanelContent;
        public LastWeekLeaderboardPanelContent lastWeekLeaderboardPanelContent;
        public BattleReportsPanelContent battleReportsPanelContent;
        public HeroInfoPanelContent heroInfoPanelContent;
        public MothershipStuctureInfoPanelContent mothershipStuctureInfoPanelContent;
        public ColonyBuildingInfoPanelContent colonyBuildingInfoPanelContent;
        public MothershipCategoryStuctureInfoPanelContent mothershipCategoryStuctureInfoPanelContent;
        public MothershipSubStuctureInfoPanelContent mothershipSubStuctureInfoPanelContent;
        public SettingsPanelContent settingsPanelContent;
        public CreditsPanelContent creditsPanelContent;
        public RewardsInboxPanelContent rewardsInboxPanelContent;
        public QuestsPanelContent questsPanelContent;
        public FirstTimeOfferPanelContent firstTimeOfferPanelContent;
        public SubscriptionPanelContent subscriptionPanelContent;
        public AssignHeroPanelContent assignHeroPanelContent;
        public PVEMissionPanelContent PVEMissionPanelContent;
        public DailyRewardsPanelContent dailyRewardsPanelContent;

        [Header("Fullscreen popup")]
        public BuildingListFullScreenContent buildingListPanelContent;
        public BattleResultFullscreenContent battleResultPopupContent;
        public OpenCrateFullscreenContent openCrateFullscreenContent;
        public LevelUpPlayerFullscreenContent levelUpFullscreenContent;
        public LevelUpHeroFullscreenContent levelUpHeroFullscreenContent;
        public LevelUpStructureFullscreenContent levelUpStructureFullscreenContent;
        public SelectBattleFullscreenContent selectBattleFullscreenContent;
        public PlanetListFullscreenContent planetListFullscreenContent;
        public PlayerRenameFullScreenContent playerRenameFullscreenContent;
        public HeroUnlockFullscreenContent heroUnlockFullscreenContent;


        /// <summary>
        /// Keeps this object alive across scene loads so references to it stay valid;
        /// DontDestroyOnLoad only takes effect on a root GameObject.
        /// </summary>
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }

}
