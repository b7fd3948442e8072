/*
 * Defines one hero: identity, texts, combat settings, effect and asset ids, detection tags and
 * unlock data. A linked skill, passive skill, projectile and per-level table are attached after
 * construction. LevelMax scans the level table. Clone builds a separate HeroVO, SkillVO,
 * PassiveSkillsVO and ProjectileVO, so the copy's fields, tag lists and level tables can be
 * changed without touching the original's. Some fields are readonly and exposed without setters,
 * while the rest can be reassigned.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace BriroTia
{
  public class HeroVO : IIdentifiableItemVO
  {
    private int id;
    private string name;
    private int prefabassetid;
    private string icon;
    private string description;
    private int projectileid;
    private AttackTargetType priority;
    private int size;
    private AttackType attacktype;
    private int order;
    private int onattackeffectid;
    private int ondestroyedeffectid;
    private readonly int skillid;
    private List<string> detectiontags;
    private List<string> detectabletags;
    private readonly int passiveskillid;
    private int onspawneffectid;
    private readonly string type;
    private readonly HeroRarity rarity;
    private readonly int thumbnailassetid;
    private int iconid;
    private int icondeadid;
    private readonly int minleagueid;
    private readonly int initialtokenprice;
    private readonly int classiconresourceid;
    private readonly int audioprefabassetid;
    private readonly int illustrationassetid;
    private readonly string unlocktext;

    /// <summary>
    /// Created empty for every instance. Clone does not copy it, so a clone begins with no alters.
    /// </summary>
    public ReactiveCollection<AlterType> CurrentAlters = new ReactiveCollection<AlterType>();

    public HeroVO(int id, string name, int prefabassetid, string icon, string description, int projectileid, AttackTargetType priority, 
      int size, AttackType attacktype, int order, int onattackeffectid, int ondestroyedeffectid, int skillid, List<string> detectiontags, 
      List<string> detectabletags, int passiveskillid, int onspawneffectid, string type, HeroRarity rarity, int thumbnailassetid, int iconid, 
      int icondeadid, int minleagueid, int initialtokenprice, int classiconresourceid, int audioprefabassetid, int illustrationassetid, 
      string unlocktext)
    {
      this.id = id;
      this.name = name;
      this.prefabassetid = prefabassetid;
      this.icon = icon;
      this.description = description;
      this.projectileid = projectileid;
      this.priority = priority;
      this.size = size;
      this.attacktype = attacktype;
      this.order = order;
      this.onattackeffectid = onattackeffectid;
      this.ondestroyedeffectid = ondestroyedeffectid;
      this.skillid = skillid;
      this.detectiontags = detectiontags;
      this.detectabletags = detectabletags;
      this.passiveskillid = passiveskillid;
      this.onspawneffectid = onspawneffectid;
      this.type = type;
      this.rarity = rarity;
      this.thumbnailassetid = thumbnailassetid;
      this.iconid = iconid;
      this.icondeadid = icondeadid;
      this.minleagueid = minleagueid;
      this.initialtokenprice = initialtokenprice;
      this.classiconresourceid = classiconresourceid;
      this.audioprefabassetid = audioprefabassetid;
      this.illustrationassetid = illustrationassetid;
      this.unlocktext = unlocktext;
    }

    #region New Data
    /// <summary>
    /// Null until assigned. LevelMax and Clone both need it set, and a null table makes either one
    /// throw.
    /// </summary>
    public Dictionary<int, HeroLevelVO> Levels { get; set; }
    public SkillVO skillVO { get; set; }
    public PassiveSkillsVO passiveSkillVO { get; set; }
    public ProjectileVO Projectile { get; set; }
    /// <summary>
    /// Clone copies neither StoneId nor stoneLevel, so a clone has 0 for both.
    /// </summary>
    public int StoneId { get; set; }
    public int stoneLevel { get; set; }
    #endregion

    /// <summary>
    /// Returns the highest Level among the stored HeroLevelVO values, starting from 0. Levels 1, 3,
    /// 2 give 3, and an empty table gives 0.
    /// </summary>
    public int LevelMax
    {
      get
      {
        int max = 0;
        foreach (KeyValuePair<int, HeroLevelVO> level in Levels)
        {
          if(level.Value.Level > max)
          {
            max = level.Value.Level;
          }
        }

        return max;
      }
    }

    /// <summary>
    /// Builds a copy that owns new top-level objects. Constructor fields are passed through and tag
    /// lists and level tables are copied into new collections, but the HeroLevelVO, SkillLevelVO
    /// and PassiveSkillsLevelVO entries are shared. Every reference read here must be non-null, or
    /// a collection constructor or member access throws.
    /// </summary>
    public HeroVO Clone()
    {
      HeroVO clonedHero = new HeroVO(Id, Name, PrefabAssetId, Icon, Description, ProjectileId, Priority, Size, AttackType, Order, 
        OnAttackEffectId, OnDestroyedEffectId, SkillId, new List<string>(DetectionTags), new List<string>(DetectableTags), PassiveSkillId,
        OnSpawnEffectId, Type, Rarity, ThumbnailAssetId, IconId, IconDeadId, MinLeagueId, InitialTokenPrice, ClassIconResourceId, AudioPrefabAssetId,
        IllustrationAssetId, UnlockText);
      // A new dictionary with the same keys and the same HeroLevelVO objects. Editing an entry's
      // object affects both heroes, but adding or removing keys affects only one.
      clonedHero.Levels = new Dictionary<int, HeroLevelVO>(Levels);

      SkillVO refSkillVO = skillVO;
      // Rebuilt through the SkillVO constructor with fresh tag lists. The additional effect id
      // list is passed as the same reference, so both skills share it.
      clonedHero.skillVO = new SkillVO(refSkillVO.Id, refSkillVO.Name, refSkillVO.Description, refSkillVO.Type, refSkillVO.PrefabAssetId,
        refSkillVO.Icon, new List<string>(refSkillVO.DetectionTags), new List<string>(refSkillVO.DetectableTags), refSkillVO.OnSkillEffectId,
        refSkillVO.IconId, refSkillVO.OnAdditionalSkillEffectId, refSkillVO.FollowParent, refSkillVO.DoTransfertSkill);
      clonedHero.skillVO.Levels = new Dictionary<int, SkillLevelVO>(refSkillVO.Levels);

      PassiveSkillsVO refPassiveSkillVO = passiveSkillVO;
      // Rebuilt with the same additional effect id list reference; its level table is then copied
      // into a new dictionary.
      clonedHero.passiveSkillVO = new PassiveSkillsVO(refPassiveSkillVO.Id, refPassiveSkillVO.Name, refPassiveSkillVO.Description,
        refPassiveSkillVO.OnPassiveSkillEffectId, refPassiveSkillVO.PrefabAssetId, refPassiveSkillVO.OnPassiveSkillAdditionalEffectId);
      clonedHero.passiveSkillVO.Levels = new Dictionary<int, PassiveSkillsLevelVO>(refPassiveSkillVO.Levels);

      ProjectileVO refProjectile = Projectile;
      // A new ProjectileVO built from the original's values, so the two heroes do not hold the
      // same projectile object.
      clonedHero.Projectile = new ProjectileVO(refProjectile.Id, refProjectile.PrefabAssetId, refProjectile.ValueObjectId,
        refProjectile.OnAttackEffectId, refProjectile.TrailEffectId, refProjectile.OnDamageEffectId, refProjectile.OnAttackShieldEffectId);

      return clonedHero;
    }

    #region IVO
    /// <summary>
    /// Properties with setters can be changed after construction. SkillId, PassiveSkillId, Type,
    /// Rarity and the asset, league, price and unlock values are readonly and set only by the
    /// constructor.
    /// </summary>
    public int Id { get => id; set => id = value; }
    public string Name { get => name; set => name = value; }
    public int PrefabAssetId { get => prefabassetid; set => prefabassetid = value; }
    public string Icon { get => icon; set => icon = value; }
    public string Description { get => description; set => description = value; }
    public int ProjectileId { get => projectileid; set => projectileid = value; }
    public AttackTargetType Priority { get => priority; set => priority = value; }
    public int Size { get => size; set => size = value; }
    public AttackType AttackType { get => attacktype; set => attacktype = value; }
    public int Order { get => order; set => order = value; }
    public int OnAttackEffectId { get => onattackeffectid; set => onattackeffectid = value; }
    public int OnDestroyedEffectId { get => ondestroyedeffectid; set => ondestroyedeffectid = value; }
    public int SkillId { get => skillid; }
    public List<string> DetectionTags { get => detectiontags; set => detectiontags = value; }
    public List<string> DetectableTags { get => detectabletags; set => detectabletags = value; }
    public int PassiveSkillId { get => passiveskillid; }
    public int OnSpawnEffectId { get => onspawneffectid; set => onspawneffectid = value; }
    public string Type { get => type; }
    public HeroRarity Rarity { get => rarity; }
    public int ThumbnailAssetId { get => thumbnailassetid; }
    public int IconId { get => iconid; set => iconid = value; }
    public int IconDeadId { get => icondeadid; set => icondeadid = value; }
    public int MinLeagueId { get => minleagueid; }
    public int InitialTokenPrice { get => initialtokenprice; }
    public int ClassIconResourceId { get => classiconresourceid; }
    public int AudioPrefabAssetId { get => audioprefabassetid; }
    public int IllustrationAssetId { get => illustrationassetid; }
    public string UnlockText { get => unlocktext; }
    #endregion
  }
}
