/*
 * Converts GetShopOfferServiceRequestVO to and from IDataObject with no fields. Non-null input
 * gives a fresh empty VO, null gives null, and writing always returns an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetShopOfferServiceRequestVOSerializer : BaseDataSerializer<GetShopOfferServiceRequestVO>
	{
		public GetShopOfferServiceRequestVOSerializer()
		{
		}

		override public GetShopOfferServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new GetShopOfferServiceRequestVO();
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetShopOfferServiceRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{

			}

			return dataObject;
		}
	}
}
