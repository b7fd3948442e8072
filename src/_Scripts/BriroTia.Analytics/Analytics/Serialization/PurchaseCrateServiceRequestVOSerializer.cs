/*
 * Maps a PurchaseCrateServiceRequestVO to and from an IDataObject holding one int, CrateId, which
 * reads as 0 when absent or without a value.
 */
using Zendenor;

namespace BriroTia
{
    public class PurchaseCrateServiceRequestVOSerializer : BaseDataSerializer<PurchaseCrateServiceRequestVO>
    {
        public PurchaseCrateServiceRequestVOSerializer() : base() {}

        public override PurchaseCrateServiceRequestVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            int l_CrateId = (data.ContainsKey("CrateId") && data.GetInt("CrateId").HasValue) ? data.GetInt("CrateId").Value : 0;
			return new PurchaseCrateServiceRequestVO (l_CrateId);
        }

        public override IDataObject ToIDataObject(PurchaseCrateServiceRequestVO data)
        {
			// A null request produces an empty object, which reads back as a request for CrateId
			// 0.
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddInt ("CrateId", data.CrateId);
			}
			return l_DataObject;
        }
    }
}
