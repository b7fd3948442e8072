/*
 * Handles a response type with no fields. Null input reads as null, any other IDataObject reads as
 * a new instance whatever its keys, and writing always returns an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class UpdateUserFTUEResponseVOSerializer : BaseDataSerializer<UpdateUserFTUEResponseVO>
	{
		public UpdateUserFTUEResponseVOSerializer()
		{
		}

		public override UpdateUserFTUEResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new UpdateUserFTUEResponseVO();
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpdateUserFTUEResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
			}

			return dataObject;
		}
	}
}
