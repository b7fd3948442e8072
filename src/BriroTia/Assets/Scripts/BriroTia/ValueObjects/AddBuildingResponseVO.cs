/*
 * Wraps the SlotVO returned by an add-building service call; the slot can be replaced later
 * through Slot.
 */
namespace BriroTia
{
  public class AddBuildingResponseVO : IServiceResponseVO
  {
    private SlotVO slot;

    public AddBuildingResponseVO(SlotVO slot)
    {
      this.slot = slot;
    }

    public SlotVO Slot { get => slot; set => slot = value; }
  }
}
