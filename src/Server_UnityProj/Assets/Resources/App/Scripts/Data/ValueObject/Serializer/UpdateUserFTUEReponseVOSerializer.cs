/*
 * Serializes a field-less response type. Writing always gives an empty DataObject, and reading
 * gives a new instance for any non-null input and null for null.
 */
using Zendenor;

namespace BriroTia
{
	public class UpdateUserFTUEReponseVOSerializer : BaseDataSerializer<UpdateUserFTUEReponseVO>
	{
		public UpdateUserFTUEReponseVOSerializer()
		{
		}

		public override UpdateUserFTUEReponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new UpdateUserFTUEReponseVO();
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpdateUserFTUEReponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
			}

			return dataObject;
		}
	}
}
