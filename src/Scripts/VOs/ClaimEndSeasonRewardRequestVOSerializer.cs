/*
 * Maps a request with no fields. Any non-null object reads as a new ClaimEndSeasonRewardRequestVO,
 * null reads as null, and writing adds no keys.
 */
using Zendenor;

namespace BriroTia
{
	public class ClaimEndSeasonRewardRequestVOSerializer : BaseDataSerializer<ClaimEndSeasonRewardRequestVO>
	{
		public ClaimEndSeasonRewardRequestVOSerializer()
		{
		}

		public override ClaimEndSeasonRewardRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new ClaimEndSeasonRewardRequestVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(ClaimEndSeasonRewardRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
