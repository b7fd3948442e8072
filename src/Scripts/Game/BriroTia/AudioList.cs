/*
 * Names the game's audio cues as string constants, so callers pick a sound by a compile-checked
 * name instead of a literal. Each value is spelled exactly like its constant's name. The list is
 * kept in alphabetical order, and a new cue should go in its sorted place with a value equal to
 * its name.
 */
namespace BriroTia
{
    public static class AudioList
    {
        /// <summary>
        /// Cues for placing buildings: cancelling, dropping, moving, removing, opening the
        /// selection menu and confirming a build.
        /// </summary>
        public const string BuildingCancelBuild = "BuildingCancelBuild";
        public const string BuildingDrop = "BuildingDrop";
        public const string BuildingMove = "BuildingMove";
        public const string BuildingRemove = "BuildingRemove";
        public const string BuildingSelectMenu = "BuildingSelectMenu";
        public const string BuildingValidateBuild = "BuildingValidateBuild";
        public const string CoinsIncrease = "CoinsIncrease";
        public const string ColonyTrack = "ColonyTrack";
        public const string Countdown = "Countdown";
        public const string DefeatScreenAppear = "DefeatScreenAppear";
        /// <summary>
        /// Star cues come in pairs for each of the first, second and third star, one for the star
        /// appearing and one for it being acquired.
        /// </summary>
        public const string FirstStarAcquired = "FirstStarAcquired";
        public const string FirstStarAppears = "FirstStarAppears";
        public const string GenericPopup = "GenericPopup";
        /// <summary>
        /// Hero cues cover the counter and its appearance, switching, tab selection and upgrading.
        /// </summary>
        public const string HeroCounter = "HeroCounter";
        public const string HeroCounterAppear = "HeroCounterAppear";
        public const string HeroSwitch = "HeroSwitch";
        public const string HeroTabSelect = "HeroTabSelect";
        public const string HeroUpgrade = "HeroUpgrade";
        /// <summary>
        /// Four mothership cues, three of them named as loops.
        /// </summary>
        public const string MothershipAmbienceLoop = "MothershipAmbienceLoop";
        public const string MothershipEngineLoop = "MothershipEngineLoop";
        public const string MothershipLoop = "MothershipLoop";
        public const string MothershipRandomSFX = "MothershipRandomSFX";
        public const string NegativeFeedback = "NegativeFeedback";
        public const string NewLevelReached = "NewLevelReached";
        public const string PositiveFeedback = "PositiveFeedback";
        public const string SecondStarAcquired = "SecondStarAcquired";
        public const string SecondStarAppears = "SecondStarAppears";
        public const string ShipTrack = "ShipTrack";
        public const string SpaceshipLanding = "SpaceshipLanding";
        public const string SpaceshipLandingOnHQ = "SpaceshipLandingOnHQ";
        public const string SpaceshipLeavingCutscene = "SpaceshipLeavingCutscene";
        public const string SpawnHeroesSoldiers = "SpawnHeroesSoldiers";
        public const string TabSelect = "TabSelect";
        public const string TapOnMap = "TapOnMap";
        public const string ThirdStarAcquired = "ThirdStarAcquired";
        public const string ThirdStarAppears = "ThirdStarAppears";
        public const string TimesUpAppear = "TimesUpAppear";
        public const string TroopAppearDialogue = "TroopAppearDialogue";
        /// <summary>
        /// Unlock and upgrade cues are split by building kind: tower and trap, plus structure for
        /// upgrades.
        /// </summary>
        public const string UnlockTower = "UnlockTower";
        public const string UnlockTrap = "UnlockTrap";
        public const string UpgradeStructure = "UpgradeStructure";
        public const string UpgradeTower = "UpgradeTower";
        public const string UpgradeTrap = "UpgradeTrap";
        public const string VictoryScreenAppear = "VictoryScreenAppear";
    }
}
