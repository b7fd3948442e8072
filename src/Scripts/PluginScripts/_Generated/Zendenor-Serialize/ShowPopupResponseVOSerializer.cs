/*
 * Stores ShowPopupResponseVO's PopupType enum as its int value under the key PopupType.
 */
namespace BriroTia
{
	using Zendenor;

	public class ShowPopupResponseVOSerializer: BaseDataSerializer<ShowPopupResponseVO>
	{
		public ShowPopupResponseVOSerializer()
		{
		}

		public override ShowPopupResponseVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				PopupType popupType;
				int popupTypeInt;
				if( data.ContainsKey( "PopupType" ) && data.GetInt( "PopupType" ).HasValue )
				{
					popupTypeInt = (data.GetInt( "PopupType" ).Value);
				}
				else
				{
					popupTypeInt = (0);
				}
				// The cast accepts any int, so a value with no matching PopupType member passes
				// through, and a missing key yields (PopupType)0.
				popupType = (PopupType) popupTypeInt;

				return new ShowPopupResponseVO( popupType );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ShowPopupResponseVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("PopupType", (int)data.PopupType);

			}

			return result;
		}
	}
}
