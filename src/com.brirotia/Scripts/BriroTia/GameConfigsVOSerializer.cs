/*
 * Converts a GameConfigsVO to and from an IDataObject key/value container, one field at a time.
 * FromIDataObject reads each value under the key constant that GameConfigsVO declares. It replaces
 * a missing scalar with a default and passes all values, by position, into one constructor call.
 * ToIDataObject writes the same keys back with typed Add calls. The nested patrol-minion config is
 * handed to a new PatrolMinionConfigVOSerializer in both directions. The two methods share nothing
 * except the key names, so a key renamed on one side must be renamed on the other or the value is
 * lost on a round trip.
 */
using Zendenor;

namespace BriroTia
{
    /// <summary>
    /// Holds no state, since the constructor stores nothing. An instance can therefore be created
    /// for each call, which is how the nested serializers below are used.
    /// </summary>
    public class GameConfigsVOSerializer : BaseDataSerializer <GameConfigsVO>
    {
        public GameConfigsVOSerializer()
        {

        }
        /// <summary>
        /// Returns null for a null input. Otherwise it builds a new GameConfigsVO from the fixed
        /// set of keys listed below and ignores any other keys in data.
        /// </summary>
        public override GameConfigsVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                // Most int fields follow this pattern: the key must be present and GetInt must
                // return a non-null value, otherwise the field becomes 0. Example: BattleScoutTime
                // stored as 30 reads back as 30. A missing key, or a key whose GetInt yields null,
                // both read as 0, so a stored 0 and an absent value cannot be told apart
                // afterwards.
                int __BattleScoutTime = data.ContainsKey(GameConfigsVO.BattleScoutTimeKey) && data.GetInt(GameConfigsVO.BattleScoutTimeKey).HasValue ? data.GetInt(GameConfigsVO.BattleScoutTimeKey).Value : 0;
                int __BattlePreventTime = data.ContainsKey(GameConfigsVO.BattlePreventTimeKey) && data.GetInt(GameConfigsVO.BattlePreventTimeKey).HasValue ? data.GetInt(GameConfigsVO.BattlePreventTimeKey).Value : 0;
                int __AdsCrateCooldown = data.ContainsKey(GameConfigsVO.AdsCrateCooldownKey) && data.GetInt(GameConfigsVO.AdsCrateCooldownKey).HasValue ? data.GetInt(GameConfigsVO.AdsCrateCooldownKey).Value : 0;
                // Float fields follow the same rule through GetFloat and fall back to 0f. For
                // example, a stored 2.5 stays 2.5 and a missing key gives 0f.
                float __TimeBetweenOffensiveMinionWaves = data.ContainsKey(GameConfigsVO.TimeBetweenOffensiveMinionWavesKey) && data.GetFloat(GameConfigsVO.TimeBetweenOffensiveMinionWavesKey).HasValue ? data.GetFloat(GameConfigsVO.TimeBetweenOffensiveMinionWavesKey).Value : 0f;
                int __OffensiveMinionsPerWave = data.ContainsKey(GameConfigsVO.OffensiveMinionsPerWaveKey) && data.GetInt(GameConfigsVO.OffensiveMinionsPerWaveKey).HasValue ? data.GetInt(GameConfigsVO.OffensiveMinionsPerWaveKey).Value : 0;
                int __BattleAlertTime = data.ContainsKey(GameConfigsVO.BattleAlertTimeKey) && data.GetInt(GameConfigsVO.BattleAlertTimeKey).HasValue ? data.GetInt(GameConfigsVO.BattleAlertTimeKey).Value : 0;
                int __CollectResourcesCoolDown = data.ContainsKey(GameConfigsVO.CollectResourcesCoolDownKey) && data.GetInt(GameConfigsVO.CollectResourcesCoolDownKey).HasValue ? data.GetInt(GameConfigsVO.CollectResourcesCoolDownKey).Value : 0;
                int __JoinCycleMinimumRemainingTime = data.ContainsKey(GameConfigsVO.JoinCycleMinimumRemainingTimeKey) && data.GetInt(GameConfigsVO.JoinCycleMinimumRemainingTimeKey).HasValue ? data.GetInt(GameConfigsVO.JoinCycleMinimumRemainingTimeKey).Value : 0;
                // Int lists are read without a ContainsKey check or a default. Whatever GetIntList
                // returns for this key is handed to the constructor unchanged.
                System.Collections.Generic.List<int> __CycleWarningTimers = data.GetIntList(GameConfigsVO.CycleWarningTimersKey);
                int __RequiredCrownsToOpenCrate = data.ContainsKey(GameConfigsVO.RequiredCrownsToOpenCrateKey) && data.GetInt(GameConfigsVO.RequiredCrownsToOpenCrateKey).HasValue ? data.GetInt(GameConfigsVO.RequiredCrownsToOpenCrateKey).Value : 0;
                System.Collections.Generic.List<int> __GemsCalculatorResourcesToGemsRanges = data.GetIntList(GameConfigsVO.GemsCalculatorResourcesToGemsRangesKey);
                System.Collections.Generic.List<int> __GemsCalculatorResourcesToGemsCost = data.GetIntList(GameConfigsVO.GemsCalculatorResourcesToGemsCostKey);
                System.Collections.Generic.List<int> __GemsCalculatorTimeToGemsRanges = data.GetIntList(GameConfigsVO.GemsCalculatorTimeToGemsRangesKey);
                System.Collections.Generic.List<int> __GemsCalculatorTimeToGemsCost = data.GetIntList(GameConfigsVO.GemsCalculatorTimeToGemsCostKey);
                int __OffensiveMinionId = data.ContainsKey(GameConfigsVO.OffensiveMinionIdKey) && data.GetInt(GameConfigsVO.OffensiveMinionIdKey).HasValue ? data.GetInt(GameConfigsVO.OffensiveMinionIdKey).Value : 0;
                int __TrainingCampStructureId = data.ContainsKey(GameConfigsVO.TrainingCampStructureIdKey) && data.GetInt(GameConfigsVO.TrainingCampStructureIdKey).HasValue ? data.GetInt(GameConfigsVO.TrainingCampStructureIdKey).Value : 0;
                int __MothershipAssetId = data.ContainsKey(GameConfigsVO.MothershipAssetIdKey) && data.GetInt(GameConfigsVO.MothershipAssetIdKey).HasValue ? data.GetInt(GameConfigsVO.MothershipAssetIdKey).Value : 0;
                int __FreeCrateCooldown = data.ContainsKey(GameConfigsVO.FreeCrateCooldownKey) && data.GetInt(GameConfigsVO.FreeCrateCooldownKey).HasValue ? data.GetInt(GameConfigsVO.FreeCrateCooldownKey).Value : 0;
                // The nested config is read from a sub-object under the string literal
                // "PatrolMinionConfigVO", not a GameConfigsVO constant. There is no ContainsKey
                // check, so whatever GetDataObject returns for a missing key goes straight into
                // PatrolMinionConfigVOSerializer.FromIDataObject.
                PatrolMinionConfigVO __PatrolMinion = new PatrolMinionConfigVOSerializer().FromIDataObject(data.GetDataObject("PatrolMinionConfigVO"));
                int __PlayerNameMaxLength = data.ContainsKey(GameConfigsVO.PlayerNameMaxLengthKey) && data.GetInt(GameConfigsVO.PlayerNameMaxLengthKey).HasValue ? data.GetInt(GameConfigsVO.PlayerNameMaxLengthKey).Value : 0;
                int __PlayerNameMinLength = data.ContainsKey(GameConfigsVO.PlayerNameMinLengthKey) && data.GetInt(GameConfigsVO.PlayerNameMinLengthKey).HasValue ? data.GetInt(GameConfigsVO.PlayerNameMinLengthKey).Value : 0;
                int __CommandCenterMarkerId = data.ContainsKey(GameConfigsVO.CommandCenterMarkerIdKey) && data.GetInt(GameConfigsVO.CommandCenterMarkerIdKey).HasValue ? data.GetInt(GameConfigsVO.CommandCenterMarkerIdKey).Value : 0;
                int __DefensiveUnitsMarkerId = data.ContainsKey(GameConfigsVO.DefensiveUnitsMarkerIdKey) && data.GetInt(GameConfigsVO.DefensiveUnitsMarkerIdKey).HasValue ? data.GetInt(GameConfigsVO.DefensiveUnitsMarkerIdKey).Value : 0;
                int __HeroMarkerId = data.ContainsKey(GameConfigsVO.HeroMarkerIdKey) && data.GetInt(GameConfigsVO.HeroMarkerIdKey).HasValue ? data.GetInt(GameConfigsVO.HeroMarkerIdKey).Value : 0;
                // This key is a string literal, not a GameConfigsVO constant. It must stay
                // identical to the literal written in ToIDataObject for the value to survive a
                // round trip.
                int __OffensiveUnitsMarkerId = data.ContainsKey("OffensiveUnitsMarkerId") && data.GetInt("OffensiveUnitsMarkerId").HasValue ? data.GetInt("OffensiveUnitsMarkerId").Value : 0;
                int __WallMarkerId = data.ContainsKey(GameConfigsVO.WallMarkerIdKey) && data.GetInt(GameConfigsVO.WallMarkerIdKey).HasValue ? data.GetInt(GameConfigsVO.WallMarkerIdKey).Value : 0;
                System.Collections.Generic.List<int> __CycleEndingSoonAlert = data.GetIntList(GameConfigsVO.CycleEndingSoonAlertKey);
                int __ComingSoonHeroesCount = data.ContainsKey(GameConfigsVO.ComingSoonHeroesCountKey) && data.GetInt(GameConfigsVO.ComingSoonHeroesCountKey).HasValue ? data.GetInt(GameConfigsVO.ComingSoonHeroesCountKey).Value : 0;
                int __ComingSoonArsenalStructures = data.ContainsKey(GameConfigsVO.ComingSoonArsenalStructuresKey) && data.GetInt(GameConfigsVO.ComingSoonArsenalStructuresKey).HasValue ? data.GetInt(GameConfigsVO.ComingSoonArsenalStructuresKey).Value : 0;
                int __ComingSoonWorkshopStructures = data.ContainsKey(GameConfigsVO.ComingSoonWorkshopStructuresKey) && data.GetInt(GameConfigsVO.ComingSoonWorkshopStructuresKey).HasValue ? data.GetInt(GameConfigsVO.ComingSoonWorkshopStructuresKey).Value : 0;
                int __FirstSpawnEffectId = data.ContainsKey(GameConfigsVO.FirstSpawnEffectIdKey) && data.GetInt(GameConfigsVO.FirstSpawnEffectIdKey).HasValue ? data.GetInt(GameConfigsVO.FirstSpawnEffectIdKey).Value : 0;
                int __PVEFlagId = data.ContainsKey(GameConfigsVO.PVEFlagIdKey) && data.GetInt(GameConfigsVO.PVEFlagIdKey).HasValue ? data.GetInt(GameConfigsVO.PVEFlagIdKey).Value : 0;
                // Same float rule as the offensive wave timing: a stored value is kept, and a
                // missing key or null GetFloat gives 0f.
                float __TimeBetweenDefensiveMinionWaves = data.ContainsKey(GameConfigsVO.TimeBetweenDefensiveMinionWavesKey) && data.GetFloat(GameConfigsVO.TimeBetweenDefensiveMinionWavesKey).HasValue ? data.GetFloat(GameConfigsVO.TimeBetweenDefensiveMinionWavesKey).Value : 0f;
                int __DefensiveMinionsPerWave = data.ContainsKey(GameConfigsVO.DefensiveMinionsPerWaveKey) && data.GetInt(GameConfigsVO.DefensiveMinionsPerWaveKey).HasValue ? data.GetInt(GameConfigsVO.DefensiveMinionsPerWaveKey).Value : 0;
                int __TestMinionId = data.ContainsKey(GameConfigsVO.TestMinionIdKey) && data.GetInt(GameConfigsVO.TestMinionIdKey).HasValue ? data.GetInt(GameConfigsVO.TestMinionIdKey).Value : 0;
                int __DefensiveHeroMarkerId = data.ContainsKey(GameConfigsVO.DefensiveHeroMarkerIdKey) && data.GetInt(GameConfigsVO.DefensiveHeroMarkerIdKey).HasValue ? data.GetInt(GameConfigsVO.DefensiveHeroMarkerIdKey).Value : 0;
                int __NextScoutsAllowed = data.ContainsKey(GameConfigsVO.NextScoutsAllowedKey) && data.GetInt(GameConfigsVO.NextScoutsAllowedKey).HasValue ? data.GetInt(GameConfigsVO.NextScoutsAllowedKey).Value : 0;
                int __TransporterId = data.ContainsKey(GameConfigsVO.TransporterIdKey) && data.GetInt(GameConfigsVO.TransporterIdKey).HasValue ? data.GetInt(GameConfigsVO.TransporterIdKey).Value : 0;
                int __FreeCrateId = data.ContainsKey(GameConfigsVO.FreeCrateIdKey) && data.GetInt(GameConfigsVO.FreeCrateIdKey).HasValue ? data.GetInt(GameConfigsVO.FreeCrateIdKey).Value : 0;
                int __AdsCrateId = data.ContainsKey(GameConfigsVO.AdsCrateIdKey) && data.GetInt(GameConfigsVO.AdsCrateIdKey).HasValue ? data.GetInt(GameConfigsVO.AdsCrateIdKey).Value : 0;
                int __ComeBackNotificationDelay = data.ContainsKey(GameConfigsVO.ComeBackNotificationDelayKey) && data.GetInt(GameConfigsVO.ComeBackNotificationDelayKey).HasValue ? data.GetInt(GameConfigsVO.ComeBackNotificationDelayKey).Value : 0;
                int __RequiredPVECrownsToOpenCrate = data.ContainsKey(GameConfigsVO.RequiredPVECrownsToOpenCrateKey) && data.GetInt(GameConfigsVO.RequiredPVECrownsToOpenCrateKey).HasValue ? data.GetInt(GameConfigsVO.RequiredPVECrownsToOpenCrateKey).Value : 0;
                int __TroopsIconId = data.ContainsKey(GameConfigsVO.TroopsIconIdKey) && data.GetInt(GameConfigsVO.TroopsIconIdKey).HasValue ? data.GetInt(GameConfigsVO.TroopsIconIdKey).Value : 0;
                // Unlike the float fields above, this one keeps null. A missing key gives null,
                // and a present key gives whatever GetFloat returns, which may itself be null. The
                // nullable value reaches the constructor as is.
                float? __SlowRequestTreshold = data.ContainsKey(GameConfigsVO.SlowRequestTresholdKey) ? data.GetFloat(GameConfigsVO.SlowRequestTresholdKey) : null;
                int __DiscardQuestCooldown = data.ContainsKey(GameConfigsVO.DiscardQuestCooldownKey) && data.GetInt(GameConfigsVO.DiscardQuestCooldownKey).HasValue ? data.GetInt(GameConfigsVO.DiscardQuestCooldownKey).Value : 0;
                int __SpeedUpRewardTimeReduction = data.ContainsKey(GameConfigsVO.SpeedUpRewardTimeReductionKey) && data.GetInt(GameConfigsVO.SpeedUpRewardTimeReductionKey).HasValue ? data.GetInt(GameConfigsVO.SpeedUpRewardTimeReductionKey).Value : 0;
                int __AdsMaxTimeBeforeOpening = data.ContainsKey(GameConfigsVO.AdsMaxTimeBeforeOpeningKey) && data.GetInt(GameConfigsVO.AdsMaxTimeBeforeOpeningKey).HasValue ? data.GetInt(GameConfigsVO.AdsMaxTimeBeforeOpeningKey).Value : 0;
                int __RequiredPVOCrownsToOpenCrate = data.ContainsKey(GameConfigsVO.RequiredPVOCrownsToOpenCrateKey) && data.GetInt(GameConfigsVO.RequiredPVOCrownsToOpenCrateKey).HasValue ? data.GetInt(GameConfigsVO.RequiredPVOCrownsToOpenCrateKey).Value : 0;
                int __BonusCrateId = data.ContainsKey(GameConfigsVO.BonusCrateIdKey) && data.GetInt(GameConfigsVO.BonusCrateIdKey).HasValue ? data.GetInt(GameConfigsVO.BonusCrateIdKey).Value : 0;
                int __BonusCrateCoolDown = data.ContainsKey(GameConfigsVO.BonusCrateCoolDownKey) && data.GetInt(GameConfigsVO.BonusCrateCoolDownKey).HasValue ? data.GetInt(GameConfigsVO.BonusCrateCoolDownKey).Value : 0;
                int __ShowRateAppRemainingTime = data.ContainsKey(GameConfigsVO.ShowRateAppRemainingTimeKey) && data.GetInt(GameConfigsVO.ShowRateAppRemainingTimeKey).HasValue ? data.GetInt(GameConfigsVO.ShowRateAppRemainingTimeKey).Value : 0;
                // Read the same nullable way, but turned into 0f by ?? in the constructor call. A
                // missing key therefore ends up as 0f, like the other float fields.
                float? __RocketLandingTime = data.ContainsKey(GameConfigsVO.RocketLandingTimeKey) ? data.GetFloat(GameConfigsVO.RocketLandingTimeKey) : null;
                int __PVOFlagId = data.ContainsKey(GameConfigsVO.PVOFlagIdKey) && data.GetInt(GameConfigsVO.PVOFlagIdKey).HasValue ? data.GetInt(GameConfigsVO.PVOFlagIdKey).Value : 0;
                int __FirstTimeOfferTriggerCooldown = data.ContainsKey(GameConfigsVO.FirstTimeOfferTriggerCooldownKey) && data.GetInt(GameConfigsVO.FirstTimeOfferTriggerCooldownKey).HasValue ? data.GetInt(GameConfigsVO.FirstTimeOfferTriggerCooldownKey).Value : 0;
                // Booleans use GetBoolean with false as the fallback, so an absent flag or one
                // whose GetBoolean yields null reads as false.
                bool __ShowVipInfosButton = data.ContainsKey(GameConfigsVO.ShowVipInfosButtonKey) && data.GetBoolean(GameConfigsVO.ShowVipInfosButtonKey).HasValue ? data.GetBoolean(GameConfigsVO.ShowVipInfosButtonKey).Value : false;
                bool __IAPValidation = data.ContainsKey(GameConfigsVO.IAPValidationKey) && data.GetBoolean(GameConfigsVO.IAPValidationKey).HasValue ? data.GetBoolean(GameConfigsVO.IAPValidationKey).Value : false;
                
                // Arguments are positional and must follow the GameConfigsVO constructor's
                // parameter order exactly. Many neighbouring arguments are int, so swapping two of
                // them would compile and silently exchange their values. __RocketLandingTime ?? 0f
                // is the only place a nullable is given a default in this call;
                // __SlowRequestTreshold stays nullable.
                return new GameConfigsVO(__BattleScoutTime, __BattlePreventTime, __AdsCrateCooldown, __TimeBetweenOffensiveMinionWaves, __OffensiveMinionsPerWave, __BattleAlertTime, __CollectResourcesCoolDown, __JoinCycleMinimumRemainingTime, __CycleWarningTimers, __RequiredCrownsToOpenCrate, __GemsCalculatorResourcesToGemsRanges, __GemsCalculatorResourcesToGemsCost, __GemsCalculatorTimeToGemsRanges, __GemsCalculatorTimeToGemsCost, __OffensiveMinionId, __TrainingCampStructureId, __MothershipAssetId, __FreeCrateCooldown, __PatrolMinion, __PlayerNameMaxLength, __PlayerNameMinLength, __CommandCenterMarkerId, __DefensiveUnitsMarkerId, __HeroMarkerId, __OffensiveUnitsMarkerId, __WallMarkerId, __CycleEndingSoonAlert, __ComingSoonHeroesCount, __ComingSoonArsenalStructures, __ComingSoonWorkshopStructures, __FirstSpawnEffectId, __PVEFlagId, __TimeBetweenDefensiveMinionWaves, __DefensiveMinionsPerWave, __TestMinionId, __DefensiveHeroMarkerId, __NextScoutsAllowed, __TransporterId, __FreeCrateId, __AdsCrateId, __ComeBackNotificationDelay, __RequiredPVECrownsToOpenCrate, __TroopsIconId, __SlowRequestTreshold, __DiscardQuestCooldown, __SpeedUpRewardTimeReduction, __AdsMaxTimeBeforeOpening, __RequiredPVOCrownsToOpenCrate, __BonusCrateId, __BonusCrateCoolDown, __ShowRateAppRemainingTime, __RocketLandingTime ?? 0f, __PVOFlagId, __FirstTimeOfferTriggerCooldown, __ShowVipInfosButton, __IAPValidation);
            }

            // A null input yields null here, whereas ToIDataObject turns a null input into an
            // empty DataObject.
            return null;
        }

        /// <summary>
        /// Writes each field of data under the same key that FromIDataObject reads it from,
        /// including the two string-literal keys. A round trip therefore only changes a value where
        /// the read side substitutes a default.
        /// </summary>
        public override IDataObject ToIDataObject(GameConfigsVO data)
        {
            // The container is created before the null check, so a null argument still produces an
            // object rather than null.
            IDataObject o = new DataObject();

            // Skipped for null data, which leaves o with no keys.
            if (data != null)
            {
                // Ints go through AddInt under the same GameConfigsVO key constants that
                // FromIDataObject checks with ContainsKey and GetInt.
                o.AddInt(GameConfigsVO.BattleScoutTimeKey, data.BattleScoutTime);
                o.AddInt(GameConfigsVO.BattlePreventTimeKey, data.BattlePreventTime);
                o.AddInt(GameConfigsVO.AdsCrateCooldownKey, data.AdsCrateCooldown);
                o.AddFloat(GameConfigsVO.TimeBetweenOffensiveMinionWavesKey, data.TimeBetweenOffensiveMinionWaves);
                o.AddInt(GameConfigsVO.OffensiveMinionsPerWaveKey, data.OffensiveMinionsPerWave);
                o.AddInt(GameConfigsVO.BattleAlertTimeKey, data.BattleAlertTime);
                o.AddInt(GameConfigsVO.CollectResourcesCoolDownKey, data.CollectResourcesCoolDown);
                o.AddInt(GameConfigsVO.JoinCycleMinimumRemainingTimeKey, data.JoinCycleMinimumRemainingTime);
                o.AddIntList(GameConfigsVO.CycleWarningTimersKey, data.CycleWarningTimers);
                o.AddInt(GameConfigsVO.RequiredCrownsToOpenCrateKey, data.RequiredCrownsToOpenCrate);
                o.AddIntList(GameConfigsVO.GemsCalculatorResourcesToGemsRangesKey, data.GemsCalculatorResourcesToGemsRanges);
                o.AddIntList(GameConfigsVO.GemsCalculatorResourcesToGemsCostKey, data.GemsCalculatorResourcesToGemsCost);
                o.AddIntList(GameConfigsVO.GemsCalculatorTimeToGemsRangesKey, data.GemsCalculatorTimeToGemsRanges);
                o.AddIntList(GameConfigsVO.GemsCalculatorTimeToGemsCostKey, data.GemsCalculatorTimeToGemsCost);
                o.AddInt(GameConfigsVO.OffensiveMinionIdKey, data.OffensiveMinionId);
                o.AddInt(GameConfigsVO.TrainingCampStructureIdKey, data.TrainingCampStructureId);
                o.AddInt(GameConfigsVO.MothershipAssetIdKey, data.MothershipAssetId);
                o.AddInt(GameConfigsVO.FreeCrateCooldownKey, data.FreeCrateCooldown);
                // The nested config is turned into a sub-object by its own serializer and stored
                // under the literal key that FromIDataObject reads. If that literal changes on
                // only one side, the reader will not find the stored sub-object.
                o.AddDataObject("PatrolMinionConfigVO", new PatrolMinionConfigVOSerializer().ToIDataObject(data.PatrolMinionConfigVO));
                o.AddInt(GameConfigsVO.PlayerNameMaxLengthKey, data.PlayerNameMaxLength);
                o.AddInt(GameConfigsVO.PlayerNameMinLengthKey, data.PlayerNameMinLength);
                o.AddInt(GameConfigsVO.CommandCenterMarkerIdKey, data.CommandCenterMarkerId);
                o.AddInt(GameConfigsVO.DefensiveUnitsMarkerIdKey, data.DefensiveUnitsMarkerId);
                o.AddInt(GameConfigsVO.HeroMarkerIdKey, data.HeroMarkerId);
                // String-literal key, matched by the literal read in FromIDataObject.
                o.AddInt("OffensiveUnitsMarkerId", data.OffensiveUnitsMarkerId);
                o.AddInt(GameConfigsVO.WallMarkerIdKey, data.WallMarkerId);
                o.AddIntList(GameConfigsVO.CycleEndingSoonAlertKey, data.CycleEndingSoonAlert);
                o.AddInt(GameConfigsVO.ComingSoonHeroesCountKey, data.ComingSoonHeroesCount);
                o.AddInt(GameConfigsVO.ComingSoonArsenalStructuresKey, data.ComingSoonArsenalStructures);
                o.AddInt(GameConfigsVO.ComingSoonWorkshopStructuresKey, data.ComingSoonWorkshopStructures);
                o.AddInt(GameConfigsVO.FirstSpawnEffectIdKey, data.FirstSpawnEffectId);
                o.AddInt(GameConfigsVO.PVEFlagIdKey, data.PVEFlagId);
                o.AddFloat(GameConfigsVO.TimeBetweenDefensiveMinionWavesKey, data.TimeBetweenDefensiveMinionWaves);
                o.AddInt(GameConfigsVO.DefensiveMinionsPerWaveKey, data.DefensiveMinionsPerWave);
                o.AddInt(GameConfigsVO.TestMinionIdKey, data.TestMinionId);
                o.AddInt(GameConfigsVO.DefensiveHeroMarkerIdKey, data.DefensiveHeroMarkerId);
                o.AddInt(GameConfigsVO.NextScoutsAllowedKey, data.NextScoutsAllowed);
                o.AddInt(GameConfigsVO.TransporterIdKey, data.TransporterId);
                o.AddInt(GameConfigsVO.FreeCrateIdKey, data.FreeCrateId);
                o.AddInt(GameConfigsVO.AdsCrateIdKey, data.AdsCrateId);
                o.AddInt(GameConfigsVO.ComeBackNotificationDelayKey, data.ComeBackNotificationDelay);
                o.AddInt(GameConfigsVO.RequiredPVECrownsToOpenCrateKey, data.RequiredPVECrownsToOpenCrate);
                o.AddInt(GameConfigsVO.TroopsIconIdKey, data.TroopsIconId);
                // Written unconditionally. On the read side a missing key comes back as null, and
                // a present one passes through whatever GetFloat returns.
                o.AddFloat(GameConfigsVO.SlowRequestTresholdKey, data.SlowRequestTreshold);
                o.AddInt(GameConfigsVO.DiscardQuestCooldownKey, data.DiscardQuestCooldown);
                o.AddInt(GameConfigsVO.SpeedUpRewardTimeReductionKey, data.SpeedUpRewardTimeReduction);
                o.AddInt(GameConfigsVO.AdsMaxTimeBeforeOpeningKey, data.AdsMaxTimeBeforeOpening);
                o.AddInt(GameConfigsVO.RequiredPVOCrownsToOpenCrateKey, data.RequiredPVOCrownsToOpenCrate);
                o.AddInt(GameConfigsVO.BonusCrateIdKey, data.BonusCrateId);
                o.AddInt(GameConfigsVO.BonusCrateCoolDownKey, data.BonusCrateCoolDown);
                o.AddInt(GameConfigsVO.ShowRateAppRemainingTimeKey, data.ShowRateAppRemainingTime);
                // On read, this value goes through ?? 0f, so a null from GetFloat reaches the
                // constructor as 0f.
                o.AddFloat(GameConfigsVO.RocketLandingTimeKey, data.RocketLandingTime);
                o.AddInt(GameConfigsVO.PVOFlagIdKey, data.PVOFlagId);
                o.AddInt(GameConfigsVO.FirstTimeOfferTriggerCooldownKey, data.FirstTimeOfferTriggerCooldown);
                o.AddBoolean(GameConfigsVO.ShowVipInfosButtonKey, data.ShowVipInfosButton);
                o.AddBoolean(GameConfigsVO.IAPValidationKey, data.IAPValidation);
            }

            // Never null: o holds every field, or no keys when data was null.
            return o;
        }
    }
}
