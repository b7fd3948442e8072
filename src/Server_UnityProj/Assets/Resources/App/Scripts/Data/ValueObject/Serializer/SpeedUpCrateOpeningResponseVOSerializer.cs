/*
 * Converts a speed-up crate opening response to and from an IDataObject by nesting two child
 * objects under the keys Crate and Reward, each handled by its own serializer. Reading null input
 * returns null, while writing null data returns an empty DataObject instead of null.
 */
using Zendenor;

namespace BriroTia
{
  public class SpeedUpCrateOpeningResponseVOSerializer : BaseDataSerializer<SpeedUpCrateOpeningResponseVO>
  {
    public SpeedUpCrateOpeningResponseVOSerializer()
    {
    }

    public override SpeedUpCrateOpeningResponseVO FromIDataObject(IDataObject data)
    {
      if (data != null)
      {
        // Each child is passed on as GetDataObject returns it, so a missing Crate or Reward is
        // handled entirely by the child serializer.
        CrateOpeningVO Crate_data = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
        RewardVO Reward_data = new RewardVOSerializer().FromIDataObject(data.GetDataObject("Reward"));

        return new SpeedUpCrateOpeningResponseVO(Crate_data, Reward_data);
      }

      return null;
    }

    public override IDataObject ToIDataObject(SpeedUpCrateOpeningResponseVO data)
    {
      IDataObject dataObject = new DataObject();

      if (data != null)
      {
        dataObject.AddDataObject("Crate", new CrateOpeningVOSerializer().ToIDataObject(data.Crate));
        dataObject.AddDataObject("Reward", new RewardVOSerializer().ToIDataObject(data.Reward));
      }

      return dataObject;
    }
  }
}
