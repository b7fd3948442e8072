/*
 * Carries the inputs of an add-building service request: a building id, x, y and z slot
 * coordinates, and a flag for converting missing resources. Every value can be changed after
 * construction through its property.
 */
namespace BriroTia
{
  public class AddBuildingRequestVO : IServiceRequestVO
  {
    private float slotx;
    private int buildingid;
    private float sloty;
    private float slotz;
    private bool convertmissingresources;

    /// <summary>
    /// The id sits between the x and y coordinates, so positional callers must pass x, id, y, z,
    /// then the flag.
    /// </summary>
    public AddBuildingRequestVO(float slotx, int buildingid, float sloty, float slotz, bool convertmissingresources)
    {
      this.slotx = slotx;
      this.buildingid = buildingid;
      this.sloty = sloty;
      this.slotz = slotz;
      this.convertmissingresources = convertmissingresources;
    }

    public float SlotX { get => slotx; set => slotx = value; }
    public int BuildingId { get => buildingid; set => buildingid = value; }
    public float SlotY { get => sloty; set => sloty = value; }
    public float SlotZ { get => slotz; set => slotz = value; }
    public bool ConvertMissingResources { get => convertmissingresources; set => convertmissingresources = value; }
  }
}
