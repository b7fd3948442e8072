/*
 * Converts GetServerDataRequestVO to and from IDataObject. No fields are mapped, so a non-null
 * input reads as a new empty VO, null reads as null, and writing yields an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetServerDataRequestVOSerializer : BaseDataSerializer<GetServerDataRequestVO>
	{
		public GetServerDataRequestVOSerializer()
		{
		}

		override public GetServerDataRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetServerDataRequestVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetServerDataRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
