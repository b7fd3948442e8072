// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security) and its generated tangle files, left unpopulated:
// with no store keys, no receipt validates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public static class GooglePlayTangle { public static byte[] Data() { return null; } }
    public static class AppleTangle { public static byte[] Data() { return null; } }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// <summary>
        /// Throws for every receipt here, while Unity's validator checks store signatures and
        /// returns the receipt's purchases.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            var receipt = MiniJson.JsonDecode(unityIAPReceipt) as Dictionary<string, object>;
            if (receipt == null || !receipt.TryGetValue("Store", out var store))
                throw new IAPSecurityException("Invalid receipt");
            throw new IAPSecurityException("Cannot validate a " + store + " receipt without the store's key");
        }
    }
}
