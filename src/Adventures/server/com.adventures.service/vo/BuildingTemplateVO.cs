/*
 * Describes one building kind in two layers: twenty-six readonly values set by the constructor and
 * exposed through get-only properties, and a Game data region of links filled after construction.
 * Levels maps int keys to BuildingVO entries, while Projectile, passiveSkillVO and IsLocked are
 * plain settable properties. The class itself never populates the Game data members, nor sets
 * BuildingVO.BuildingTemplate on the entries it holds, so those links exist only once outside code
 * assigns them.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class BuildingTemplateVO : IIdentifiableItemVO
    {
        #region Fields

        private readonly int id;
        private readonly string name;
        private readonly int prefabAssetId;
        /// <summary>
        /// BuildingType is a Flags enum, so this can hold a combined value such as Turret | Wall
        /// (6); compare with HasFlag or a bitwise test rather than equality when combinations are
        /// possible.
        /// </summary>
        private readonly BuildingType type;
        private readonly string description;
        private readonly bool isAvailable;
        private readonly int size;
        private readonly int projectileId;
        /// <summary>
        /// Also a Flags enum: Main | Tower (3) targets both, and 0 matches no named flag.
        /// </summary>
        private readonly AttackTargetType attackTargetType;
        private readonly int sortOrder;
        private readonly AttackType attackType;
        private readonly string info;
        private readonly float colliderRadius;
        private readonly int onAttackEffectId;
        private readonly int onDestroyedEffectId;
        /// <summary>
        /// This and detectableTags keep the lists passed in, so the reference can't change but
        /// their contents can be edited by any holder.
        /// </summary>
        private readonly List<string> detectionTags;
        private readonly List<string> detectableTags;
        private readonly int thumbnailAssetId;
        private readonly int destroyedPrefabAssetId;
        private readonly int passiveSkillId;
        private readonly string onMapSelectionSFX;
        private readonly int iconId;
        private readonly string typeDescription;
        private readonly int lockedIconId;
        private readonly bool isSelectableInBattle;
        private readonly int audioPrefabAssetId;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores all twenty-six arguments positionally without checks; neighbouring int parameters
        /// such as onAttackEffectId and onDestroyedEffectId, or thumbnailAssetId,
        /// destroyedPrefabAssetId and passiveSkillId, mean a transposed pair compiles and goes
        /// unnoticed.
        /// </summary>
        public BuildingTemplateVO(int id, string name, int prefabAssetId, BuildingType type, string description, bool isAvailable, int size, int projectileId, AttackTargetType attackTargetType, int sortOrder, AttackType attackType, string info, float colliderRadius, int onAttackEffectId, int onDestroyedEffectId, List<string> detectionTags, List<string> detectableTags, int thumbnailAssetId, int destroyedPrefabAssetId, int passiveSkillId, string onMapSelectionSFX, int iconId, string typeDescription, int lockedIconId, bool isSelectableInBattle, int audioPrefabAssetId)
        {
            this.id = id;
            this.name = name;
            this.prefabAssetId = prefabAssetId;
            this.type = type;
            this.description = description;
            this.isAvailable = isAvailable;
            this.size = size;
            this.projectileId = projectileId;
            this.attackTargetType = attackTargetType;
            this.sortOrder = sortOrder;
            this.attackType = attackType;
            this.info = info;
            this.colliderRadius = colliderRadius;
            this.onAttackEffectId = onAttackEffectId;
            this.onDestroyedEffectId = onDestroyedEffectId;
            this.detectionTags = detectionTags;
            this.detectableTags = detectableTags;
            this.thumbnailAssetId = thumbnailAssetId;
            this.destroyedPrefabAssetId = destroyedPrefabAssetId;
            this.passiveSkillId = passiveSkillId;
            this.onMapSelectionSFX = onMapSelectionSFX;
            this.iconId = iconId;
            this.typeDescription = typeDescription;
            this.lockedIconId = lockedIconId;
            this.isSelectableInBattle = isSelectableInBattle;
            this.audioPrefabAssetId = audioPrefabAssetId;
        }

        #endregion

        #region Properties

        public int Id                            { get { return id; } }
        public string Name                       { get { return name; } }
        public int PrefabAssetId                 { get { return prefabAssetId; } }
        public BuildingType Type                 { get { return type; } }
        public string Description                { get { return description; } }
        public bool IsAvailable                  { get { return isAvailable; } }
        public int Size                          { get { return size; } }
        public int ProjectileId                  { get { return projectileId; } }
        public AttackTargetType AttackTargetType { get { return attackTargetType; } }
        public int SortOrder                     { get { return sortOrder; } }
        public AttackType AttackType             { get { return attackType; } }
        public string Info                       { get { return info; } }
        public float ColliderRadius              { get { return colliderRadius; } }
        public int OnAttackEffectId              { get { return onAttackEffectId; } }
        public int OnDestroyedEffectId           { get { return onDestroyedEffectId; } }
        public List<string> DetectionTags        { get { return detectionTags; } }
        public List<string> DetectableTags       { get { return detectableTags; } }
        public int ThumbnailAssetId              { get { return thumbnailAssetId; } }
        public int DestroyedPrefabAssetId        { get { return destroyedPrefabAssetId; } }
        public int PassiveSkillId                { get { return passiveSkillId; } }
        public string OnMapSelectionSFX          { get { return onMapSelectionSFX; } }
        public int IconId                        { get { return iconId; } }
        public string TypeDescription            { get { return typeDescription; } }
        public int LockedIconId                  { get { return lockedIconId; } }
        public bool IsSelectableInBattle         { get { return isSelectableInBattle; } }
        public int AudioPrefabAssetId            { get { return audioPrefabAssetId; } }

        #endregion

        #region Game data

        /// <summary>
        /// Created empty with the object and never replaced, since the property has no setter;
        /// entries are added or removed through the dictionary itself, and reading a missing key
        /// with the indexer throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public Dictionary<int, BuildingVO> Levels { get; } = new Dictionary<int, BuildingVO>();
        /// <summary>
        /// Set independently of ProjectileId; nothing here checks that the assigned object matches
        /// that id, and it stays null until assigned.
        /// </summary>
        public ProjectileVO Projectile { get; set; }
        /// <summary>
        /// Likewise separate from PassiveSkillId and null until set.
        /// </summary>
        public PassiveSkillsVO passiveSkillVO { get; set; }
        /// <summary>
        /// Defaults to false and is unrelated to the readonly IsAvailable flag in this class.
        /// </summary>
        public bool IsLocked { get; set; }

        #endregion
    }
}
