/*
 * Describes a passive skill by id, name, description, effect id, prefab asset id and a list of
 * additional effect ids. Per-level data is attached later through Levels.
 */
using System.Collections.Generic;

namespace BriroTia
{
  public class PassiveSkillsVO : IIdentifiableItemVO
  {
    private int id;
    private string name;
    private string description;
    private int onpassiveskilleffectid;
    private int prefabassetid;
    /// <summary>
    /// The constructor always overwrites this, so it holds whatever list the caller passed, kept by
    /// reference.
    /// </summary>
    private List<int> onpassiveskilladditionaleffectid = null;

    public PassiveSkillsVO(int id, string name, string description, int onpassiveskilleffectid, int prefabassetid, 
      List<int> onpassiveskilladditionaleffectid)
    {
      this.id = id;
      this.name = name;
      this.description = description;
      this.onpassiveskilleffectid = onpassiveskilleffectid;
      this.prefabassetid = prefabassetid;
      this.onpassiveskilladditionaleffectid = onpassiveskilladditionaleffectid;
    }

    #region Data Optimization
    /// <summary>
    /// Null until assigned. HeroVO.Clone copies this table into a new dictionary, and that copy
    /// throws if the table is still null.
    /// </summary>
    public Dictionary<int, PassiveSkillsLevelVO> Levels { get; set; }
    #endregion

    public int Id { get => id; set => id = value; }
    public string Name { get => name; set => name = value; }
    public string Description { get => description; set => description = value; }
    public int OnPassiveSkillEffectId { get => onpassiveskilleffectid; set => onpassiveskilleffectid = value; }
    public int PrefabAssetId { get => prefabassetid; set => prefabassetid = value; }
    public List<int> OnPassiveSkillAdditionalEffectId { get => onpassiveskilladditionaleffectid; set => onpassiveskilladditionaleffectid = value; }
  }
}
