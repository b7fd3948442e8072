/*
 * Request to put the hero with the given id in the given defense slot; both ids are fixed at
 * construction.
 */
namespace BriroTia
{
  public class AssignHeroToDefenseRequestVO : IServiceRequestVO
  {
    private readonly int slotid;
    private readonly int heroid;

    public AssignHeroToDefenseRequestVO(int slotid, int heroid)
    {
      this.slotid = slotid;
      this.heroid = heroid;
    }

    public int SlotId => slotid;
    public int HeroId => heroid;
  }
}
