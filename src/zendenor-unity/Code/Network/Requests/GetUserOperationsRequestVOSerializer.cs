/*
 * Converts GetUserOperationsRequestVO to and from IDataObject without any fields. A non-null
 * object reads as a new empty VO, null reads as null, and writing produces an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetUserOperationsRequestVOSerializer : BaseDataSerializer<GetUserOperationsRequestVO>
	{
		public GetUserOperationsRequestVOSerializer()
		{
		}

		override public GetUserOperationsRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetUserOperationsRequestVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetUserOperationsRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
