/*
 * Converts the field-less GetMothershipDataRequestVO to and from IDataObject. A non-null object
 * reads as a new empty request and null reads as null. Writing produces a DataObject with no keys
 * every time.
 */
using Zendenor;

namespace BriroTia
{
    public class GetMothershipDataRequestVOSerializer : BaseDataSerializer<GetMothershipDataRequestVO>
    {
        public GetMothershipDataRequestVOSerializer()
        {

        }

        public override GetMothershipDataRequestVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                
                return new GetMothershipDataRequestVO();
            }

            return null;
        }
        
        public override IDataObject ToIDataObject(GetMothershipDataRequestVO data)
        {
            IDataObject o = new DataObject();

            if (data != null)
            {
                
            }

            return o;
        }
    }
}
