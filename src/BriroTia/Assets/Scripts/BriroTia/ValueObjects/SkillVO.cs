/*
 * Describes an active skill: its identity and texts, SkillType, prefab and icon references,
 * detection tag lists, effect ids and two flags. Per-level SkillLevelVO data is attached later
 * through Levels. HeroVO.Clone rebuilds a SkillVO through this constructor and then copies Levels
 * separately.
 */
using System.Collections.Generic;

namespace BriroTia
{
  public class SkillVO : IIdentifiableItemVO
  {
    private int id;
    private string name;
    private string description;
    private SkillType type;
    private int prefabassetid;
    private string icon;
    /// <summary>
    /// Both tag lists are kept by reference. HeroVO.Clone gives its copy new lists built from
    /// these.
    /// </summary>
    private List<string> detectiontags;
    private List<string> detectabletags;
    private int onskilleffectid;
    private readonly int iconid;
    /// <summary>
    /// The reference is readonly, but the list itself stays mutable. HeroVO.Clone passes this same
    /// list to its copy, so both skills share it.
    /// </summary>
    private readonly List<int> onadditionalskilleffectid;
    private readonly bool followparent;
    private bool dotransfertskill;

    public SkillVO(int id, string name, string description, SkillType type, int prefabassetid, string icon, 
      List<string> detectiontags, List<string> detectabletags, int onskilleffectid, int iconid, List<int> onadditionalskilleffectid, bool followparent,
      bool dotransfertskill)
    {
      this.id = id;
      this.name = name;
      this.description = description;
      this.type = type;
      this.prefabassetid = prefabassetid;
      this.icon = icon;
      this.detectiontags = detectiontags;
      this.detectabletags = detectabletags;
      this.onskilleffectid = onskilleffectid;
      this.iconid = iconid;
      this.onadditionalskilleffectid = onadditionalskilleffectid;
      this.followparent = followparent;
      this.dotransfertskill = dotransfertskill;
    }

    #region New Data
    /// <summary>
    /// Null until assigned, since the constructor does not set it.
    /// </summary>
    public Dictionary<int, SkillLevelVO> Levels { get; set; }
    #endregion

    #region IVO
    public int Id { get => id; set => id = value; }
    public string Name { get => name; set => name = value; }
    public string Description { get => description; set => description = value; }
    public SkillType Type { get => type; set => type = value; }
    public int PrefabAssetId { get => prefabassetid; set => prefabassetid = value; }
    public string Icon { get => icon; set => icon = value; }
    public List<string> DetectionTags { get => detectiontags; set => detectiontags = value; }
    public List<string> DetectableTags { get => detectabletags; set => detectabletags = value; }
    public int OnSkillEffectId { get => onskilleffectid; set => onskilleffectid = value; }
    public int IconId => iconid;
    public List<int> OnAdditionalSkillEffectId => onadditionalskilleffectid;
    public bool FollowParent => followparent;
    public bool DoTransfertSkill { get => dotransfertskill; set => dotransfertskill = value; }
    #endregion
  }
}
