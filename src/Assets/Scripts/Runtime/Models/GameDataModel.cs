/*
 * Builds every static game data model from one LoadGameDataServiceResponseVO. The constructor
 * creates empty sub-models, and Init fills them in dependency order, linking levels, projectiles
 * and skills into their owners. Init also pushes mothership, hero and achievement data into
 * injected models, loads shop packs into the product shop manager, then sets IsInit and fires the
 * ready signal. Readers should wait for that signal: until Init runs, the sub-models are empty and
 * FeatureModel is null.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using System;

namespace BriroTia {
    /// <summary>
    /// A serializable set of switches; fields without an initializer start false.
    /// </summary>
    [Serializable]
    public class CheatVO {
        public bool isSpawningOffensiveNeeded = true;
        public bool isSpawningDefensiveNeeded = true;
        public bool isBuildingInvincible;
        public bool isHeroInvincible;
        public bool isDefenseUnitInvincible;
        public bool isOffensiveUnitInvincible;
        public bool isSkillDeactivated;
        public bool isHeroTargetFoward = true;
        public bool isHeroShootingWhileWalking;
        public bool isPassiveAIHero = true;
        public bool isHeroTargetingAfterHittingFloor = true;
        public bool isAutoPlayUseAutoSkill = true;
        public bool testDefenses;
        public bool isBattleTimerActive = true;
    }

    public class GameDataModel {
        [Inject] private ModelSignal.GameDataModelReadySignal gameDataReadyTrigger;
        [Inject] private Zendenor.IProductShopManager productShopManager;
        [Inject] private MothershipModel mothershipModel;
        [Inject] private PlayerModel playerModel;
        [Inject] private PVEMissionsModel PVEMissionsModel;
        [Inject] private HeroModel heroModel;
        [Inject] private AchievementModel achievementModel;

        /// <summary>
        /// Filled only in Init; unlike the other sub-models, no property exposes it.
        /// </summary>
        private StoneModel StoneModel;

        /// <summary>
        /// Only sub-models needing no injected dependency are built here, because Zenject fills
        /// [Inject] fields after the constructor has run.
        /// </summary>
        public GameDataModel() {
            IsInit = false;
            Cheat = new CheatVO();
            BuildingModel = new BuildingModel();
            MinionModel = new MinionModel();
            VisualEffectModel = new VisualEffectModel();
            AssetResourceModel = new AssetResourceModel();
            EnvironmentModel = new  EnvironmentModel();
            SkillModel = new SkillModel();
            PassiveSkillModel = new PassiveSkillModel();
            ProjectileModel = new ProjectileModel();
            LeagueModel = new LeagueModel();
            RarityModel = new RarityModel();
            DailyRewardModel = new DailyRewardModel();
            CrateModel = new CrateModel();
            StoneModel = new StoneModel();
        }
        public BuildingModel BuildingModel { get; private set; }
        public SkillModel SkillModel { get; private set; }
        public CrateModel CrateModel { get; private set; }
        public PassiveSkillModel PassiveSkillModel { get; private set; }
        public ProjectileModel ProjectileModel { get; private set; }
        public MinionModel MinionModel { get; private set; }
        public GameConfigsVO GameConfigs { get; private set; }
        public VisualEffectModel VisualEffectModel { get; private set; }
        public AssetResourceModel AssetResourceModel { get; private set; }
        public EnvironmentModel EnvironmentModel { get; private set; }
        public LeagueModel LeagueModel { get; private set; }
        public RarityModel RarityModel { get; private set; }

        public CheatVO Cheat { get; set; }
        public ShopDataVO ShopData { get; private set; }
        public FeatureModel FeatureModel { get; private set; }
        public List<AlterVO> Alters { get; private set; }
        public DailyRewardModel DailyRewardModel { get; private set; }

        public bool IsInit { get; private set; }

        public void Init(LoadGameDataServiceResponseVO data) {
            // Built here because playerModel and PVEMissionsModel are injected by now.
            FeatureModel = new FeatureModel(playerModel, PVEMissionsModel, this);

            List<BuildingVO> buildings = data.Buildings;
            GameConfigsVO gameConfigs = data.GameConfigs;
            List<BuildingTemplateVO> buildingTemplates = data.BuildingTemplates;
            List<MothershipStructureTemplateVO> mothershipStructureTemplates = data.MothershipStructureTemplates;
            List<MothershipStructureVO> mothershipStructures = data.MothershipStructures;
            List<MothershipStructureCategoriesVO> mothershipStructureCategories = data.MothershipStructureCategories;
            List<HeroVO> heroes = data.Heroes;
            List<HeroLevelVO> heroesLevel = data.HeroesLevel;
            List<SkillVO> skills = data.Skills;
            List<SkillLevelVO> skillLevel = data.SkillLevel;
            List<PassiveSkillsVO> passiveSkills = data.PassiveSkills;
            List<PassiveSkillsLevelVO> passiveSkillLevel = data.PassiveSkillsLevel;
            List<ProjectileVO> projectiles = data.Projectiles;
            List<MinionVO> minions = data.Minions;
            List<MinionLevelVO> minionsLevel = data.MinionsLevel;
            List<VisualEffectVO> visualEffects = data.VisualEffects;
            List<AssetResourceVO> assetResources = data.AssetResources;
            List<EnvironmentVO> environments = data.Environments;
            List<LeagueVO> leagues = data.Leagues;
            List<RarityVO> rarities = data.Rarity;
            List<CrateVO> crates = data.Crates;
            List<FeatureVO> features = data.Features;
            List<DailyRewardVO> dailyRewards = data.DailyRewards;
            List<AchievementVO> achievements = data.Achievements;
            Alters = data.Alters;
            ShopData = data.ShopData;

            GameConfigs = gameConfigs;

            //Init VisualEffect
            foreach (var visualEffectVO in visualEffects) {
                // Visual effects, asset resources and stones depend on nothing else, so they load
                // first.
                VisualEffectModel.Add(visualEffectVO);
            }

            //Init AssetResource
            foreach (var assetResourceVO in assetResources) {
                AssetResourceModel.Add(assetResourceVO);
            }

            // Init stones
            foreach (var stone in data.Stones) {
                StoneModel.Add(stone);
            }

            // Skills
            int nbSkills = skills.Count;
            // Each skill gets a fresh Levels dictionary keyed by level number; two level rows with
            // the same SkillId and Level make Dictionary.Add throw.
            for (int x = 0; x < nbSkills; x++) {
                SkillVO skill = skills[x];
                skill.Levels = new Dictionary<int, SkillLevelVO>();
                foreach (var s in skillLevel) {
                    if (skill.Id == s.SkillId) {
                        skill.Levels.Add(s.Level, s);
                    }
                }
                SkillModel.Add(skill);
            }

            //Passive Skills
            int nbPassiveSkills = passiveSkills.Count;
            // Passive skills must load before buildings, heroes and minions, which look them up by
            // id.
            for (int x = 0; x < nbPassiveSkills; x++) {
                PassiveSkillsVO skill = passiveSkills[x];
                skill.Levels = new Dictionary<int, PassiveSkillsLevelVO>();
                foreach (var s in passiveSkillLevel) {
                    if (skill.Id == s.PassiveSkillId) {
                        skill.Levels.Add(s.Level, s);
                    }
                }
                //Add Skill in PassiveSkillModel
                PassiveSkillModel.Add(skill);
            }

            //Init Project
            int nbProjectiles = projectiles.Count;

            //Init Building
            foreach (var buildingTemplate in buildingTemplates) {
                // Every template is matched against every building row, so the cost grows with
                // templates times buildings. Each matching building gets a back-reference to its
                // template and is added to the template's Levels under its Level.
                foreach (var building in buildings) {
                    if (building.BuildingTemplateId == buildingTemplate.Id) {
                        building.BuildingTemplate = buildingTemplate;
                        buildingTemplate.Levels.Add(building.Level, building);
                        // Takes the first projectile whose Id matches; with no match, Projectile
                        // keeps whatever it held.
                        for (int x = 0; x < nbProjectiles; x++) {
                            if (building.BuildingTemplate.ProjectileId == projectiles[x].Id) {
                                building.BuildingTemplate.Projectile = projectiles[x];
                                break;
                            }
                        }
                    }
                }

                // PassiveSkillId -1 means none; any other id must exist in PassiveSkillModel, or
                // Get throws.
                if (buildingTemplate.PassiveSkillId != -1) {
                    PassiveSkillsVO passiveSkillVO = PassiveSkillModel.Get(buildingTemplate.PassiveSkillId);
                    buildingTemplate.passiveSkillVO = passiveSkillVO;
                }
                else {
                    buildingTemplate.passiveSkillVO = null;
                }

                BuildingModel.Add(buildingTemplate);
            }

            // Mothership
            // Structures infos
            for (int x = 0; x < mothershipStructureTemplates.Count; x++) {
                foreach (var msStructure in mothershipStructures) {
                    if (mothershipStructureTemplates[x].Id == msStructure.MothershipStructureTemplateId) {
                        mothershipStructureTemplates[x].Levels.Add(msStructure.Level, msStructure);
                    }
                }
            }
            mothershipModel.FillStructuresInfos(mothershipStructureTemplates);
            mothershipModel.FillCategoriesInfos(mothershipStructureCategories);

            // Heroes
            int nbHeroes = heroes.Count;
            for (int x = 0; x < nbHeroes; x++) {
                HeroVO hero = heroes[x];
                hero.Levels = new Dictionary<int, HeroLevelVO>();
                foreach (var h in heroesLevel) {
                    if (hero.Id == h.HeroId) {
                        hero.Levels.Add(h.Level, h);
                    }
                }

                //Add Skill in the Hero 
                SkillVO skill = SkillModel.Get(hero.SkillId);
                // The hero's SkillId must exist in SkillModel, or Get throws, so skills have to
                // load before heroes.
                hero.skillVO = skill;

                if (hero.PassiveSkillId != -1) {
                    PassiveSkillsVO passiveSkillVO = PassiveSkillModel.Get(hero.PassiveSkillId);
                    hero.passiveSkillVO = passiveSkillVO;
                }
                else {
                    hero.passiveSkillVO = null;
                }

              //   Add Project in the Hero 
                for (int z = 0; z < nbProjectiles; z++) {
                    if (hero.ProjectileId == projectiles[z].Id) {
                        hero.Projectile = projectiles[z];
                        break;
                    }
                }
                heroModel.Add(hero);
            }
            // Runs after every hero is added, since it builds one user hero per stored hero.
            heroModel.InitUserHeroes();

            // Minions
            int nbMinion = minions.Count;
            for (int x = 0; x < nbMinion; x++) {
                MinionVO minion = minions[x];
                minion.Levels = new Dictionary<int, MinionLevelVO>();
                foreach (var h in minionsLevel) {
                    if (minion.Id == h.MinionId) {
                        minion.Levels.Add(h.Level, h);
                    }
                }
              
                //Add Project in the Minions 
                for (int z = 0; z < nbProjectiles; z++) {
                    if (minion.ProjectileId == projectiles[z].Id) {
                        minion.Projectile = projectiles[z];
                        break;
                    }
                }

                // Same -1 convention as for buildings and heroes.
                if (minion.PassiveSkillId != -1) {
                    PassiveSkillsVO passiveSkillVO = PassiveSkillModel.Get(minion.PassiveSkillId);
                    minion.passiveSkillVO = passiveSkillVO;
                }
                else {
                    minion.passiveSkillVO = null;
                }



                MinionModel.Add(minion);
            }

            // Projectile
            for (int x = 0; x < nbProjectiles; x++) {
                // Stored only now, since every link above searched the raw projectiles list
                // instead of ProjectileModel.
                ProjectileVO projectile = projectiles[x];
                ProjectileModel.Add(projectile);
            }

            foreach (var environment in environments) {
                EnvironmentModel.Add(environment);
            }
           
            foreach (var league in leagues) {
                LeagueModel.Add(league);
            }
            
            foreach (var crate in crates) {
                CrateModel.Add(crate);
            }

            foreach (var rarity in rarities) {
                RarityModel.Add(rarity);
            }

            // FeatureModel exists only from the start of Init, so features are added here.
            foreach (var feature in features) {
                FeatureModel.Add(feature);
            }

            foreach (var dailyReward in dailyRewards) {
                DailyRewardModel.Add(dailyReward);
            }

            foreach (var achievement in achievements) {
                achievementModel.Add(achievement);
            }

            //productShop
            List<Zendenor.ProductVO> products = new List<Zendenor.ProductVO>();
            foreach (var pack in ShopData.Packs) {
                Zendenor.ProductVO product = new Zendenor.ProductVO(pack.Id, pack.Name, "Desc", pack.Reward.Resources, null, pack.PurchaseType == PurchaseType.Subscription ? Zendenor.ProductVO.Type.Subscription : Zendenor.ProductVO.Type.Consumable, "EUR", float.Parse(pack.Price), pack.iOSBundleId, pack.GooglePlayProductId);
                products.Add(product);
            }
            productShopManager.Load(products);

            // Set and signalled last so listeners see every model filled.
            IsInit = true;
            gameDataReadyTrigger.Fire();
        }
    }
}
