/*
 * Converts the field-less GetBonusCrateRequestVO to and from IDataObject. A non-null object reads
 * as a new empty request and null reads as null. Writing always produces a DataObject with no
 * keys.
 */
using Zendenor;

namespace BriroTia
{
    public class GetBonusCrateRequestVOSerializer : BaseDataSerializer<GetBonusCrateRequestVO>
    {
        public GetBonusCrateRequestVOSerializer()
        {

        }
        public override GetBonusCrateRequestVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                return new GetBonusCrateRequestVO();
            }

            return null;
        }

		public override IDataObject ToIDataObject(GetBonusCrateRequestVO data)
		{
			IDataObject o = new DataObject();

			if (data != null)
			{
			}

			return o;
		}
	}
}
