/*
 * Bundles the game definition data returned by the load-game-data service into one object:
 * building, hero, skill, minion, mothership, shop, league, crate, logging and reward definitions.
 * The constructor stores each of its 28 arguments in a matching field, and each field is exposed
 * through a property of the same name. Nineteen properties have setters, so a consumer can replace
 * those members after construction, while the other nine stay fixed once built. No argument is
 * checked or copied, so nulls and the caller's own list instances pass straight through.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class LoadGameDataServiceResponseVO : IServiceResponseVO
    {
        /// <summary>
        /// Fields from here down to mothershipstructurecategories are not readonly, and each has a
        /// public setter below, so any holder of this response can replace the whole list.
        /// </summary>
        private List<BuildingVO> buildings;
        private GameConfigsVO gameconfigs;
        private List<BuildingTemplateVO> buildingtemplates;
        private List<MothershipStructureTemplateVO> mothershipstructuretemplates;
        private List<MothershipStructureVO> mothershipstructures;
        private List<HeroVO> heroes;
        private List<HeroLevelVO> heroeslevel;
        private List<SkillVO> skills;
        private List<ProjectileVO> projectiles;
        private List<MinionVO> minions;
        private List<MinionLevelVO> minionslevel;
        private List<VisualEffectVO> visualeffects;
        private List<AssetResourceVO> assetresources;
        private List<EnvironmentVO> environments;
        private List<SkillLevelVO> skilllevel;
        private List<PassiveSkillsVO> passiveskills;
        private List<PassiveSkillsLevelVO> passiveskillslevel;
        private List<MothershipStructureCategoriesVO> mothershipstructurecategories;
        /// <summary>
        /// From here on every field is readonly except rarity; readonly only stops the reference
        /// from being replaced, so list contents can still be edited through the getters.
        /// </summary>
        private readonly ShopDataVO shopdata;
        private readonly List<LeagueVO> leagues;
        private List<RarityVO> rarity;
        private readonly List<CrateVO> crates;
        private readonly LogConfigVO logconfig;
        private readonly List<AlterVO> alters;
        private readonly List<StoneVO> stones;
        private readonly List<FeatureVO> features;
        private readonly List<DailyRewardVO> dailyrewards;
        private readonly List<AchievementVO> achievements;

        /// <summary>
        /// Every list parameter has a different element type, and the three single objects also
        /// have distinct types, so passing two arguments in swapped positions fails to compile
        /// instead of quietly misassigning data.
        /// </summary>
        public LoadGameDataServiceResponseVO(List<BuildingVO> buildings, GameConfigsVO gameconfigs,
            List<BuildingTemplateVO> buildingtemplates, List<MothershipStructureTemplateVO> mothershipstructuretemplates,
            List<MothershipStructureVO> mothershipstructures, List<HeroVO> heroes, List<HeroLevelVO> heroeslevel,
            List<SkillVO> skills, List<ProjectileVO> projectiles, List<MinionVO> minions, List<MinionLevelVO> minionslevel,
            List<VisualEffectVO> visualeffects, List<AssetResourceVO> assetresources, List<EnvironmentVO> environments,
            List<SkillLevelVO> skilllevel, List<PassiveSkillsVO> passiveskills, List<PassiveSkillsLevelVO> passiveskillslevel,
            List<MothershipStructureCategoriesVO> mothershipstructurecategories, ShopDataVO shopdata, List<LeagueVO> leagues, List<RarityVO> rarity, List<CrateVO> crates, LogConfigVO logconfig,
            List<AlterVO> alters, List<StoneVO> stones, List<FeatureVO> features, List<DailyRewardVO> dailyrewards,
            List<AchievementVO> achievements)
        {
            // Each assignment keeps the caller's reference, so a list the caller changes after
            // construction is changed here too.
            this.buildings = buildings;
            this.gameconfigs = gameconfigs;
            this.buildingtemplates = buildingtemplates;
            this.mothershipstructuretemplates = mothershipstructuretemplates;
            this.mothershipstructures = mothershipstructures;
            this.heroes = heroes;
            this.heroeslevel = heroeslevel;
            this.skills = skills;
            this.projectiles = projectiles;
            this.minions = minions;
            this.minionslevel = minionslevel;
            this.visualeffects = visualeffects;
            this.assetresources = assetresources;
            this.environments = environments;
            this.skilllevel = skilllevel;
            this.passiveskills = passiveskills;
            this.passiveskillslevel = passiveskillslevel;
            this.mothershipstructurecategories = mothershipstructurecategories;
            this.shopdata = shopdata;
            this.leagues = leagues;
            this.rarity = rarity;
            this.crates = crates;
            this.logconfig = logconfig;
            this.alters = alters;
            this.stones = stones;
            this.features = features;
            this.dailyrewards = dailyrewards;
            this.achievements = achievements;
        }

        public List<BuildingVO> Buildings
        {
            get { return buildings; }
            set { buildings = value; }
        }

        public GameConfigsVO GameConfigs
        {
            get { return gameconfigs; }
            set { gameconfigs = value; }
        }

        public List<BuildingTemplateVO> BuildingTemplates
        {
            get { return buildingtemplates; }
            set { buildingtemplates = value; }
        }

        public List<MothershipStructureTemplateVO> MothershipStructureTemplates
        {
            get { return mothershipstructuretemplates; }
            set { mothershipstructuretemplates = value; }
        }

        /// <summary>
        /// Each MothershipStructureVO carries a MothershipStructureTemplateId and a Level, which is
        /// how an entry here relates to MothershipStructureTemplates; this class does no matching
        /// between the two lists.
        /// </summary>
        public List<MothershipStructureVO> MothershipStructures
        {
            get { return mothershipstructures; }
            set { mothershipstructures = value; }
        }

        public List<HeroVO> Heroes
        {
            get { return heroes; }
            set { heroes = value; }
        }

        public List<HeroLevelVO> HeroesLevel
        {
            get { return heroeslevel; }
            set { heroeslevel = value; }
        }

        public List<SkillVO> Skills
        {
            get { return skills; }
            set { skills = value; }
        }

        public List<ProjectileVO> Projectiles
        {
            get { return projectiles; }
            set { projectiles = value; }
        }

        public List<MinionVO> Minions
        {
            get { return minions; }
            set { minions = value; }
        }

        /// <summary>
        /// Entries carry MinionId and Level, so one minion from Minions can have several rows here;
        /// finding the row for a given level is left to the caller.
        /// </summary>
        public List<MinionLevelVO> MinionsLevel
        {
            get { return minionslevel; }
            set { minionslevel = value; }
        }

        public List<VisualEffectVO> VisualEffects
        {
            get { return visualeffects; }
            set { visualeffects = value; }
        }

        public List<AssetResourceVO> AssetResources
        {
            get { return assetresources; }
            set { assetresources = value; }
        }

        public List<EnvironmentVO> Environments
        {
            get { return environments; }
            set { environments = value; }
        }

        public List<SkillLevelVO> SkillLevel
        {
            get { return skilllevel; }
            set { skilllevel = value; }
        }

        public List<PassiveSkillsVO> PassiveSkills
        {
            get { return passiveskills; }
            set { passiveskills = value; }
        }

        /// <summary>
        /// As with MinionsLevel, rows are tied to PassiveSkills through their PassiveSkillId and
        /// Level fields, and lookup is left to the caller.
        /// </summary>
        public List<PassiveSkillsLevelVO> PassiveSkillsLevel
        {
            get { return passiveskillslevel; }
            set { passiveskillslevel = value; }
        }

        /// <summary>
        /// Each category lists its member ids in SubStructuresIds as plain integers; nothing here
        /// resolves them against the other lists.
        /// </summary>
        public List<MothershipStructureCategoriesVO> MothershipStructureCategories
        {
            get { return mothershipstructurecategories; }
            set { mothershipstructurecategories = value; }
        }

        public ShopDataVO ShopData              { get { return shopdata; } }

        public List<LeagueVO> Leagues              { get { return leagues; } }

        /// <summary>
        /// Rarity is the only member declared after ShopData that keeps a setter.
        /// </summary>
        public List<RarityVO> Rarity
        {
            get { return rarity; }
            set { rarity = value; }
        }
        /// <summary>
        /// Like ShopData and Leagues, these getters return the stored reference: callers can change
        /// list contents but cannot assign a new list.
        /// </summary>
        public List<CrateVO> Crates             { get { return crates; } }
        public LogConfigVO LogConfig            { get { return logconfig; } }
        public List<AlterVO> Alters             { get { return alters; } }
        public List<StoneVO> Stones             { get { return stones; } }
        public List<FeatureVO> Features         { get { return features; } }
        public List<DailyRewardVO> DailyRewards { get { return dailyrewards; } }
        public List<AchievementVO> Achievements { get { return achievements; } }
    }
}
