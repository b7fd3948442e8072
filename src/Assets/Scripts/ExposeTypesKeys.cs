/*
 * Adds string constants to several partial value-object classes. Because the classes are partial,
 * these members join whatever else each class declares. Each constant holds the text of its own
 * name with the trailing "Key" removed, so CratesKey is "Crates" and IAPValidationKey is
 * "IAPValidation". The constants carry no behaviour. Callers read them by type name, for example
 * GameConfigsVO.BattleScoutTimeKey, wherever they need one of these strings.
 */
namespace BriroTia
{
	public partial class GetAdsRewardResponseVO
	{
		/// <summary>
		/// GetAdsRewardResponseVO and GetBonusCrateResponseVO each hold their own copy of the
		/// "Crates" string, so editing one leaves the other unchanged.
		/// </summary>
		public const string CratesKey = "Crates";
	}

	public partial class GetBonusCrateResponseVO
	{
		public const string CratesKey = "Crates";
	}

	public partial class GetLeagueDetailsRequestVO
	{
		public const string LeagueIdKey = "LeagueId";
	}

	public partial class GetLeagueDetailsResponseVO
	{
		/// <summary>
		/// The values within each class are all distinct, so no two keys of one class can match the
		/// same entry.
		/// </summary>
		public const string CrateListKey = "CrateList";
		public const string MapWidthKey = "MapWidth";
		public const string MapHeightKey = "MapHeight";
		public const string WallAmountKey = "WallAmount";
	}

	public partial class GetBattleReportResponseVO
	{
		public const string BattleReportsKey = "BattleReports";
	}

	public partial class GameConfigsVO
	{
		/// <summary>
		/// These are const fields, so C# copies each string into every referencing call site at
		/// compile time. Editing a value changes the key every caller uses, but only after those
		/// callers are recompiled. Renaming a constant changes only source references, not the
		/// string.
		/// </summary>
		public const string BattleScoutTimeKey = "BattleScoutTime";
		public const string BattlePreventTimeKey = "BattlePreventTime";
		public const string AdsCrateCooldownKey = "AdsCrateCooldown";
		public const string TimeBetweenOffensiveMinionWavesKey = "TimeBetweenOffensiveMinionWaves";
		public const string OffensiveMinionsPerWaveKey = "OffensiveMinionsPerWave";
		public const string BattleAlertTimeKey = "BattleAlertTime";
		public const string CollectResourcesCoolDownKey = "CollectResourcesCoolDown";
		public const string JoinCycleMinimumRemainingTimeKey = "JoinCycleMinimumRemainingTime";
		public const string CycleWarningTimersKey = "CycleWarningTimers";
		public const string RequiredCrownsToOpenCrateKey = "RequiredCrownsToOpenCrate";
		public const string GemsCalculatorResourcesToGemsRangesKey = "GemsCalculatorResourcesToGemsRanges";
		public const string GemsCalculatorResourcesToGemsCostKey = "GemsCalculatorResourcesToGemsCost";
		public const string GemsCalculatorTimeToGemsRangesKey = "GemsCalculatorTimeToGemsRanges";
		public const string GemsCalculatorTimeToGemsCostKey = "GemsCalculatorTimeToGemsCost";
		public const string OffensiveMinionIdKey = "OffensiveMinionId";
		public const string TrainingCampStructureIdKey = "TrainingCampStructureId";
		public const string MothershipAssetIdKey = "MothershipAssetId";
		public const string FreeCrateCooldownKey = "FreeCrateCooldown";
		public const string PlayerNameMaxLengthKey = "PlayerNameMaxLength";
		public const string PlayerNameMinLengthKey = "PlayerNameMinLength";
		public const string CommandCenterMarkerIdKey = "CommandCenterMarkerId";
		public const string DefensiveUnitsMarkerIdKey = "DefensiveUnitsMarkerId";
		public const string HeroMarkerIdKey = "HeroMarkerId";
		public const string WallMarkerIdKey = "WallMarkerId";
		public const string CycleEndingSoonAlertKey = "CycleEndingSoonAlert";
		public const string ComingSoonHeroesCountKey = "ComingSoonHeroesCount";
		public const string ComingSoonArsenalStructuresKey = "ComingSoonArsenalStructures";
		public const string ComingSoonWorkshopStructuresKey = "ComingSoonWorkshopStructures";
		public const string FirstSpawnEffectIdKey = "FirstSpawnEffectId";
		public const string PVEFlagIdKey = "PVEFlagId";
		public const string TimeBetweenDefensiveMinionWavesKey = "TimeBetweenDefensiveMinionWaves";
		public const string DefensiveMinionsPerWaveKey = "DefensiveMinionsPerWave";
		public const string TestMinionIdKey = "TestMinionId";
		public const string DefensiveHeroMarkerIdKey = "DefensiveHeroMarkerId";
		public const string NextScoutsAllowedKey = "NextScoutsAllowed";
		public const string TransporterIdKey = "TransporterId";
		public const string FreeCrateIdKey = "FreeCrateId";
		public const string AdsCrateIdKey = "AdsCrateId";
		public const string ComeBackNotificationDelayKey = "ComeBackNotificationDelay";
		public const string RequiredPVECrownsToOpenCrateKey = "RequiredPVECrownsToOpenCrate";
		public const string TroopsIconIdKey = "TroopsIconId";
		public const string SlowRequestTresholdKey = "SlowRequestTreshold";
		public const string DiscardQuestCooldownKey = "DiscardQuestCooldown";
		public const string SpeedUpRewardTimeReductionKey = "SpeedUpRewardTimeReduction";
		public const string AdsMaxTimeBeforeOpeningKey = "AdsMaxTimeBeforeOpening";
		public const string RequiredPVOCrownsToOpenCrateKey = "RequiredPVOCrownsToOpenCrate";
		public const string BonusCrateIdKey = "BonusCrateId";
		public const string BonusCrateCoolDownKey = "BonusCrateCoolDown";
		public const string ShowRateAppRemainingTimeKey = "ShowRateAppRemainingTime";
		public const string RocketLandingTimeKey = "RocketLandingTime";
		public const string PVOFlagIdKey = "PVOFlagId";
		public const string FirstTimeOfferTriggerCooldownKey = "FirstTimeOfferTriggerCooldown";
		public const string ShowVipInfosButtonKey = "ShowVipInfosButton";
		public const string IAPValidationKey = "IAPValidation";
	}
}
