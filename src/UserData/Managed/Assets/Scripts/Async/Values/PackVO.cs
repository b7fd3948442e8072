/*
 * Read-only definition of one shop pack: string id and name, a ResourcesVO reward, separate store
 * product identifiers, a display price, an icon id, offer and purchase types, a value, a validity
 * time and a crate id. Every field is set once by the constructor and never changed.
 */
using System;

namespace BriroTia
{
    public class PackVO
    {
        private readonly String id;
        private readonly String name;
        private readonly ResourcesVO reward;
        /// <summary>
        /// The two store identifiers are kept side by side; this class does not choose between
        /// them.
        /// </summary>
        private readonly String iosbundleid;
        private readonly String googleplayproductid;
        /// <summary>
        /// The price is a string, so it is stored as given, with no numeric parsing or currency
        /// handling here.
        /// </summary>
        private readonly String price;
        private readonly Int32 iconid;
        private readonly ShopOfferType shopoffertype;
        private readonly Int32 value;
        private readonly PurchaseType purchasetype;
        private readonly Int32 validitytime;
        private readonly Int32 crateid;

        /// <summary>
        /// The five string parameters (id and name, then after reward the two store ids and price)
        /// and the four Int32 values can be swapped without a compile error, so argument order
        /// needs care.
        /// </summary>
        public PackVO(String id, String name, ResourcesVO reward, String iosbundleid, String googleplayproductid,
                      String price, Int32 iconid, ShopOfferType shopoffertype, Int32 value, PurchaseType purchasetype,
                      Int32 validitytime, Int32 crateid)
        {
            this.id = id;
            this.name = name;
            this.reward = reward;
            this.iosbundleid = iosbundleid;
            this.googleplayproductid = googleplayproductid;
            this.price = price;
            this.iconid = iconid;
            this.shopoffertype = shopoffertype;
            this.value = value;
            this.purchasetype = purchasetype;
            this.validitytime = validitytime;
            this.crateid = crateid;
        }

        public String Id                            { get { return id; } }
        public String Name                          { get { return name; } }
        public ResourcesVO Reward                   { get { return reward; } }
        public String iOSBundleId                   { get { return iosbundleid; } }
        public String GooglePlayProductId           { get { return googleplayproductid; } }
        public String Price                         { get { return price; } }
        public Int32 IconId                         { get { return iconid; } }
        public ShopOfferType ShopOfferType          { get { return shopoffertype; } }
        public Int32 Value                          { get { return value; } }
        public PurchaseType PurchaseType            { get { return purchasetype; } }
        public Int32 ValidityTime                   { get { return validitytime; } }
        public Int32 CrateId                        { get { return crateid; } }
    }
}
