/*
 * Describes one mothership structure type: its texts, perk, default level, sort order, asset and
 * icon ids and unlock conditions, plus a Levels table keyed by int that holds the per-level
 * MothershipStructureVO data. The table starts empty and is filled from outside through the public
 * field. LevelMax and MothershipStructureLevelVO.CurrentLevel both read it.
 */
using System.Collections.Generic;

namespace BriroTia
{
  public class MothershipStructureTemplateVO : IIdentifiableItemVO
  {
    private int id;
    private string name;
    private string description;
    private PerkType perktype;
    private int defaultlevel;
    private int perkvalue;
    private int sortorder;
    private int assetresourceid;
    private readonly string onselectsfx;
    private readonly int iconid;
    private readonly bool isavailable;
    private readonly string perktypedescription;
    private readonly int mincorelevel;

    /// <summary>
    /// Public and created empty, so LevelMax returns 0 until entries are added.
    /// </summary>
    public Dictionary<int, MothershipStructureVO> Levels = new Dictionary<int, MothershipStructureVO>();

    public MothershipStructureTemplateVO(int id, string name, string description, PerkType perktype, int defaultlevel, int perkvalue, int sortorder, int assetresourceid,
      string onselectsfx, int iconid, bool isavailable, string perktypedescription, int mincorelevel)
    {
      this.id = id;
      this.name = name;
      this.description = description;
      this.perktype = perktype;
      this.defaultlevel = defaultlevel;
      this.perkvalue = perkvalue;
      this.sortorder = sortorder;
      this.assetresourceid = assetresourceid;
      this.onselectsfx = onselectsfx;
      this.iconid = iconid;
      this.isavailable = isavailable;
      this.perktypedescription = perktypedescription;
      this.mincorelevel = mincorelevel;
    }

    /// <summary>
    /// Returns the highest Level found among the stored values, not among the keys. It starts from
    /// 0 and skips entries at or below the running max, so levels 1, 4, 2 give 4 and an empty table
    /// gives 0.
    /// </summary>
    public int LevelMax
    {
      get
      {
        int max = 0;
        foreach (KeyValuePair<int, MothershipStructureVO> level in Levels)
        {
          if (level.Value.Level <= max) continue;

          max = level.Value.Level;
        }

        return max;
      }
    }

    #region IVO
    /// <summary>
    /// The properties from here through AssetResourceId can be reassigned; the five after them are
    /// fixed at construction.
    /// </summary>
    public int Id { get => id; set => id = value; }
    public string Name { get => name; set => name = value; }
    public string Description { get => description; set => description = value; }
    public PerkType PerkType { get => perktype; set => perktype = value; }
    public int DefaultLevel { get => defaultlevel; set => defaultlevel = value; }
    public int PerkValue { get => perkvalue; set => perkvalue = value; }
    public int SortOrder { get => sortorder; set => sortorder = value; }
    public int AssetResourceId { get => assetresourceid; set => assetresourceid = value; }
    public string OnSelectSFX => onselectsfx;
    public int IconId => iconid;
    public bool IsAvailable => isavailable;
    public string PerkTypeDescription => perktypedescription;
    public int MinCoreLevel => mincorelevel;
    #endregion
  }
}
