/*
 * Maps a PurchaseCrateServiceResponseVO to and from an IDataObject by nesting its Crate under the
 * "Crate" key through CrateOpeningVOSerializer; the response has no other fields.
 */
using Zendenor;

namespace BriroTia
{
    public class PurchaseCrateServiceResponseVOSerializer : BaseDataSerializer<PurchaseCrateServiceResponseVO>
    {
        public PurchaseCrateServiceResponseVOSerializer() : base() {}

        public override PurchaseCrateServiceResponseVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // When GetDataObject yields null, the crate serializer is handed null and the response
            // is built from whatever it returns.
            CrateOpeningVO l_Crate = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
			return new PurchaseCrateServiceResponseVO (l_Crate);
        }

        public override IDataObject ToIDataObject(PurchaseCrateServiceResponseVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddDataObject ("Crate", new CrateOpeningVOSerializer ().ToIDataObject (data.Crate));
			}
			return l_DataObject;
        }
    }
}
