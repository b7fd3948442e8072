/*
 * Immutable record pairing an id with an icon id and the floating text to show; the constructor
 * fixes all three.
 */
namespace BriroTia
{
  public class AlterVO
  {
    private readonly int id;
    private readonly int iconid;
    private readonly string floatingtext;

    public AlterVO(int id, int iconid, string floatingtext)
    {
      this.id = id;
      this.iconid = iconid;
      this.floatingtext = floatingtext;
    }

    public int Id => id;
    public int IconId => iconid;
    public string FloatingText => floatingtext;
  }
}
