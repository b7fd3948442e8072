/*
 * Pairs a structure's level, upgrade end time and status with its template, and resolves the
 * matching per-level data from that template.
 */
namespace BriroTia
{
  public class MothershipStructureLevelVO
  {
    public MothershipStructureTemplateVO StructureTemplate;

    private readonly int templateid;
    private readonly int level;
    private readonly int endupgradetime;
    private readonly MothershipStructureStatus status;

    public MothershipStructureLevelVO(int templateid, int level, int endupgradetime, MothershipStructureStatus status)
    {
      this.templateid = templateid;
      this.level = level;
      this.endupgradetime = endupgradetime;
      this.status = status;
    }

    public MothershipStructureVO CurrentLevel
    {
      // StructureTemplate must be assigned first, since the constructor leaves it null. Level 0 or
      // below reads Levels[1], level 3 reads Levels[3], and a missing key throws
      // KeyNotFoundException.
      get => level > 0 ? StructureTemplate.Levels[level] : StructureTemplate.Levels[1];
    }

    public int TemplateId => templateid;
    public int Level => level;
    public int EndUpgradeTime => endupgradetime;
    public MothershipStructureStatus Status => status;
  }
}
