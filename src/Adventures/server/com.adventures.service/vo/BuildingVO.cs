/*
 * Holds one building's per-level numbers, seventeen readonly values from the constructor such as
 * cost, health, ranges and attack figures, plus a template link and hero fields set afterwards.
 * Properties like Name, Type and Description read through BuildingTemplate instead of storing
 * their own copies, so they depend on that link having been assigned. ShallowCopy gives an
 * independent copy of the value fields while lists and referenced objects stay shared with the
 * original.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class BuildingVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;
        private readonly int buildingTemplateId;
        private readonly List<int> upgradeTo;
        private readonly int commandCenterLevelRequired;
        private readonly ResourcesVO cost;
        /// <summary>
        /// detectionRange, attackRange and aoeRange are float lists; the class reads no element
        /// itself, so an empty or null list is not rejected here.
        /// </summary>
        private readonly List<float> detectionRange;
        private readonly List<float> attackRange;
        private readonly int health;
        private readonly float attackRate;
        private readonly float attackDelay;
        private readonly float attackValue;
        private readonly int level;
        private readonly float projectileSpeed;
        private readonly float aoeMultiplier;
        private readonly List<float> aoeRange;
        private readonly int buildingLimit;
        private readonly int numberOfProjectilesByEmission;

        #endregion

        #region Constructors

        /// <summary>
        /// Arguments go in positionally without checks; runs such as attackRate, attackDelay and
        /// attackValue (all float) or detectionRange and attackRange (both List&lt;float&gt;) can
        /// be swapped without any compile error.
        /// </summary>
        public BuildingVO(int id, int buildingTemplateId, List<int> upgradeTo, int commandCenterLevelRequired, ResourcesVO cost, List<float> detectionRange, List<float> attackRange, int health, float attackRate, float attackDelay, float attackValue, int level, float projectileSpeed, float aoeMultiplier, List<float> aoeRange, int buildingLimit, int numberOfProjectilesByEmission)
        {
            this.id = id;
            this.buildingTemplateId = buildingTemplateId;
            this.upgradeTo = upgradeTo;
            this.commandCenterLevelRequired = commandCenterLevelRequired;
            this.cost = cost;
            this.detectionRange = detectionRange;
            this.attackRange = attackRange;
            this.health = health;
            this.attackRate = attackRate;
            this.attackDelay = attackDelay;
            this.attackValue = attackValue;
            this.level = level;
            this.projectileSpeed = projectileSpeed;
            this.aoeMultiplier = aoeMultiplier;
            this.aoeRange = aoeRange;
            this.buildingLimit = buildingLimit;
            this.numberOfProjectilesByEmission = numberOfProjectilesByEmission;
        }

        #endregion

        #region Properties

        public int Id                            { get { return id; } }
        public int BuildingTemplateId            { get { return buildingTemplateId; } }
        public List<int> UpgradeTo               { get { return upgradeTo; } }
        public int CommandCenterLevelRequired    { get { return commandCenterLevelRequired; } }
        public ResourcesVO Cost                  { get { return cost; } }
        public List<float> DetectionRange        { get { return detectionRange; } }
        public List<float> AttackRange           { get { return attackRange; } }
        public int Health                        { get { return health; } }
        public float AttackRate                  { get { return attackRate; } }
        public float AttackDelay                 { get { return attackDelay; } }
        public float AttackValue                 { get { return attackValue; } }
        public int Level                         { get { return level; } }
        public float ProjectileSpeed             { get { return projectileSpeed; } }
        public float AOEMultiplier               { get { return aoeMultiplier; } }
        public List<float> AOERange              { get { return aoeRange; } }
        public int BuildingLimit                 { get { return buildingLimit; } }
        public int NumberOfProjectilesByEmission { get { return numberOfProjectilesByEmission; } }

        #endregion

        #region Building template

        /// <summary>
        /// Must be assigned before reading Type, Name, Description, Info, PrefabAssetId or either
        /// effect id; each of those dereferences it and throws NullReferenceException while it is
        /// null.
        /// </summary>
        public BuildingTemplateVO BuildingTemplate { get; set; }
        /// <summary>
        /// HeroId and HeroLevel are ordinary settable ints starting at 0, outside the readonly set,
        /// so they can differ between a building and its ShallowCopy.
        /// </summary>
        public int HeroId { get; set; }
        public int HeroLevel { get; set; }

        public BuildingType Type         { get { return BuildingTemplate.Type; } }
        public string Name               { get { return BuildingTemplate.Name; } }
        public string Description        { get { return BuildingTemplate.Description; } }
        public string Info               { get { return BuildingTemplate.Info; } }
        public int PrefabAssetId         { get { return BuildingTemplate.PrefabAssetId; } }
        public int OnAttackEffectId      { get { return BuildingTemplate.OnAttackEffectId; } }
        public int OnDestroyedEffectId   { get { return BuildingTemplate.OnDestroyedEffectId; } }

        /// <summary>
        /// MemberwiseClone copies each field's value: ints and floats become independent, but
        /// upgradeTo, cost, the range lists and BuildingTemplate point to the same objects. Setting
        /// HeroId to 7 on the copy leaves the original's HeroId alone, whereas adding to
        /// copy.UpgradeTo also changes original.UpgradeTo.
        /// </summary>
        public BuildingVO ShallowCopy()
        {
            return (BuildingVO)MemberwiseClone();
        }

        #endregion
    }
}
