/*
 * Converts the field-less GetAdsRewardRequestVO to and from IDataObject. Reading turns any
 * non-null object into a new empty request and null into null. Writing always returns a DataObject
 * with no keys.
 */
using Zendenor;

namespace BriroTia
{
    public class GetAdsRewardRequestVOSerializer : BaseDataSerializer<GetAdsRewardRequestVO>
    {
        public GetAdsRewardRequestVOSerializer()
        {

        }
        public override GetAdsRewardRequestVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                return new GetAdsRewardRequestVO();
            }

            return null;
        }

		public override IDataObject ToIDataObject(GetAdsRewardRequestVO data)
		{
			IDataObject o = new DataObject();

			if (data != null)
			{
			}

			return o;
		}
	}
}
