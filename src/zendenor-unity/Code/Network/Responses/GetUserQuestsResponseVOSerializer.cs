/*
 * Converts GetUserQuestsResponseVO to and from IDataObject. Nothing is mapped: non-null input
 * becomes a new empty VO, null stays null, and output is an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetUserQuestsResponseVOSerializer : BaseDataSerializer<GetUserQuestsResponseVO>
	{
		public GetUserQuestsResponseVOSerializer()
		{
		}

		override public GetUserQuestsResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetUserQuestsResponseVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetUserQuestsResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
