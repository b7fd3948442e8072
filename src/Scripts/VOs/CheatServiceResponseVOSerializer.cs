/*
 * Maps a response with no fields. Any non-null object reads as a new CheatServiceResponseVO and
 * null reads as null, while writing adds no keys in either case.
 */
using Zendenor;

namespace BriroTia
{
	public class CheatServiceResponseVOSerializer : BaseDataSerializer<CheatServiceResponseVO>
	{
		public CheatServiceResponseVOSerializer()
		{
		}

		public override CheatServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new CheatServiceResponseVO();
			}
			return null;
		}

		public override IDataObject ToIDataObject(CheatServiceResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
			}
			return dataObject;
		}
	}
}
