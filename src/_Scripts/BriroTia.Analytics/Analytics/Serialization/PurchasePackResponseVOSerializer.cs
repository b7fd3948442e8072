/*
 * Maps a PurchasePackResponseVO to and from an IDataObject by nesting a Pack through
 * PackVOSerializer and a Crate through CrateOpeningVOSerializer under their own keys.
 */
using Zendenor;

namespace BriroTia
{
    public class PurchasePackResponseVOSerializer : BaseDataSerializer<PurchasePackResponseVO>
    {
        public PurchasePackResponseVOSerializer() : base() {}

        public override PurchasePackResponseVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // The two children are read independently, so a response can come back with a pack and
            // no crate, or the reverse.
            PackVO l_Pack = new PackVOSerializer().FromIDataObject(data.GetDataObject("Pack"));
			CrateOpeningVO l_Crate = new CrateOpeningVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
			return new PurchasePackResponseVO (l_Pack, l_Crate);
        }

        public override IDataObject ToIDataObject(PurchasePackResponseVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddDataObject ("Pack", new PackVOSerializer ().ToIDataObject (data.Pack));
				l_DataObject.AddDataObject ("Crate", new CrateOpeningVOSerializer ().ToIDataObject (data.Crate));
			}
			return l_DataObject;
        }
    }
}
