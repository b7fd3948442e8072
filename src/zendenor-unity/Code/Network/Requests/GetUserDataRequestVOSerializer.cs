/*
 * Converts GetUserDataRequestVO to and from IDataObject. Nothing is mapped: non-null input becomes
 * a new empty VO, null stays null, and output is an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetUserDataRequestVOSerializer : BaseDataSerializer<GetUserDataRequestVO>
	{
		public GetUserDataRequestVOSerializer()
		{
		}

		override public GetUserDataRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetUserDataRequestVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetUserDataRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
