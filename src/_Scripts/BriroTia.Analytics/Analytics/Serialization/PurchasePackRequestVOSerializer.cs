/*
 * Maps a PurchasePackRequestVO to and from an IDataObject: three strings taken as they are and one
 * int, SubscriptionRemainingTime, defaulting to 0.
 */
using Zendenor;

namespace BriroTia
{
    public class PurchasePackRequestVOSerializer : BaseDataSerializer<PurchasePackRequestVO>
    {
        public PurchasePackRequestVOSerializer() : base() {}

        public override PurchasePackRequestVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            // PackId, Receipt and Signature get no default or check here; they are passed on
            // exactly as GetString returns them.
            string l_PackId = data.GetString("PackId");
			string l_Receipt = data.GetString("Receipt");
			string l_Signature = data.GetString("Signature");
			// A missing or valueless SubscriptionRemainingTime reads as 0, the same as an explicit
			// 0.
			int l_SubscriptionRemainingTime = (data.ContainsKey("SubscriptionRemainingTime") && data.GetInt("SubscriptionRemainingTime").HasValue) ? data.GetInt("SubscriptionRemainingTime").Value : 0;
			return new PurchasePackRequestVO (l_PackId, l_Receipt, l_Signature, l_SubscriptionRemainingTime);
        }

        public override IDataObject ToIDataObject(PurchasePackRequestVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddString ("PackId", data.PackId);
				l_DataObject.AddString ("Receipt", data.Receipt);
				l_DataObject.AddString ("Signature", data.Signature);
				l_DataObject.AddInt ("SubscriptionRemainingTime", data.SubscriptionRemainingTime);
			}
			return l_DataObject;
        }
    }
}
