/*
 * Converts GetUserOperationsResponseVO to and from IDataObject with no mapped fields. Non-null
 * input yields a new empty VO, null yields null, and writing returns an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetUserOperationsResponseVOSerializer : BaseDataSerializer<GetUserOperationsResponseVO>
	{
		public GetUserOperationsResponseVOSerializer()
		{
		}

		override public GetUserOperationsResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetUserOperationsResponseVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetUserOperationsResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
