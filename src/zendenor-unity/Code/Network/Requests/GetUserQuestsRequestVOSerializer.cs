/*
 * Converts GetUserQuestsRequestVO to and from IDataObject. With no fields, non-null input yields a
 * new empty VO, null yields null, and writing yields an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetUserQuestsRequestVOSerializer : BaseDataSerializer<GetUserQuestsRequestVO>
	{
		public GetUserQuestsRequestVOSerializer()
		{
		}

		override public GetUserQuestsRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetUserQuestsRequestVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetUserQuestsRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
