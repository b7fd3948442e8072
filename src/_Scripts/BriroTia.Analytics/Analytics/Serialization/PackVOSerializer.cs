/*
 * Maps a PackVO to and from an IDataObject, keeping identifiers and price as strings, the Reward
 * through ResourcesVOSerializer, and the two enums as their integer values. Absent or valueless
 * numeric keys read as 0, and both methods must list the same keys for a pack to survive a round
 * trip.
 */
using Zendenor;

namespace BriroTia
{
    public class PackVOSerializer : BaseDataSerializer<PackVO>
    {
        public PackVOSerializer() : base() {}

        public override PackVO FromIDataObject(IDataObject data)
        {
            if(data == null) {
				return null;
			}
            string l_Id = data.GetString("Id");
			string l_Name = data.GetString("Name");
			ResourcesVO l_Reward = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("Reward"));
			string l_iOSBundleId = data.GetString("iOSBundleId");
			string l_GooglePlayProductId = data.GetString("GooglePlayProductId");
			// Price is carried as a string and never parsed here, so its format is whatever the
			// writer supplied.
			string l_Price = data.GetString("Price");
			int l_IconId = (data.ContainsKey("IconId") && data.GetInt("IconId").HasValue) ? data.GetInt("IconId").Value : 0;
			// The enum is read as an int and cast without a range check: a missing key gives
			// (ShopOfferType)0, and a stored 7 becomes (ShopOfferType)7 whether or not that member
			// is defined.
			ShopOfferType l_ShopOfferType = (ShopOfferType)((data.ContainsKey("ShopOfferType") && data.GetInt("ShopOfferType").HasValue) ? data.GetInt("ShopOfferType").Value : 0);
			int l_Value = (data.ContainsKey("Value") && data.GetInt("Value").HasValue) ? data.GetInt("Value").Value : 0;
			PurchaseType l_PurchaseType = (PurchaseType)((data.ContainsKey("PurchaseType") && data.GetInt("PurchaseType").HasValue) ? data.GetInt("PurchaseType").Value : 0);
			int l_ValidityTime = (data.ContainsKey("ValidityTime") && data.GetInt("ValidityTime").HasValue) ? data.GetInt("ValidityTime").Value : 0;
			int l_CrateId = (data.ContainsKey("CrateId") && data.GetInt("CrateId").HasValue) ? data.GetInt("CrateId").Value : 0;
			return new PackVO (l_Id, l_Name, l_Reward, l_iOSBundleId, l_GooglePlayProductId, l_Price, l_IconId, l_ShopOfferType, l_Value, l_PurchaseType, l_ValidityTime, l_CrateId);
        }

        public override IDataObject ToIDataObject(PackVO data)
        {
			IDataObject l_DataObject = new DataObject();
			if(data != null)
			{
				l_DataObject.AddString ("Id", data.Id);
				l_DataObject.AddString ("Name", data.Name);
				l_DataObject.AddDataObject ("Reward", new ResourcesVOSerializer ().ToIDataObject (data.Reward));
				l_DataObject.AddString ("iOSBundleId", data.iOSBundleId);
				l_DataObject.AddString ("GooglePlayProductId", data.GooglePlayProductId);
				l_DataObject.AddString ("Price", data.Price);
				l_DataObject.AddInt ("IconId", data.IconId);
				// Enums are written as their underlying int so the matching casts in
				// FromIDataObject restore them.
				l_DataObject.AddInt ("ShopOfferType", (int)data.ShopOfferType);
				l_DataObject.AddInt ("Value", data.Value);
				l_DataObject.AddInt ("PurchaseType", (int)data.PurchaseType);
				l_DataObject.AddInt ("ValidityTime", data.ValidityTime);
				l_DataObject.AddInt ("CrateId", data.CrateId);
			}
			return l_DataObject;
        }
    }
}
