/*
 * Runs in-app purchases on Unity IAP for a list of products described by ProductVO. Load registers
 * the products and starts store initialization. OnInitialized then stores the controller, replaces
 * prices with store-localized ones, re-checks subscriptions and marks the shop ready, and only
 * after that can Purchase start a transaction. ProcessPurchase optionally validates the receipt
 * and sends it to the server through purchasePackCommand while leaving the transaction pending.
 * ConfirmPurchase later completes it, logs analytics and calls back the requester, and
 * subscriptions are reported with their remaining time instead of zero.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Collections.Generic;
using Zenject;
using Zendenor;

namespace BriroTia
{
    public class RagnaProductManager : IProductShopManager, IStoreListener
    {
        [Inject]
        private PurchasePackCommand purchasePackCommand;

        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        private IAnalyticsManager analyticsManager;

        private IStoreController controller;
        private IAppleExtensions m_AppleExtensions;
        private bool isReady;
        
        /// <summary>
        /// Only one callback is kept: a new Purchase replaces it, and ConfirmPurchase invokes
        /// whatever is stored.
        /// </summary>
        private Action<ProductPurchaseResultVO> purchaseCallback;

        /// <summary>
        /// Keyed by product id; built by Load and read again in OnInitialized.
        /// </summary>
        public IDictionary<string, ProductVO> ProductList { get; private set; }

        /// <summary>
        /// Any type not listed in the switch falls back to Consumable.
        /// </summary>
        private ProductType ZendenorToUnityProductType(Zendenor.ProductVO.Type type)
        {
            switch (type)
            {
                case ProductVO.Type.Consumable:
                    return ProductType.Consumable;
                case ProductVO.Type.NonConsumable:
                    return ProductType.NonConsumable;
                case ProductVO.Type.Subscription:
                    return ProductType.Subscription;
            }
            return ProductType.Consumable;
        }
        
        /// <summary>
        /// Each product is registered with one identifier per store: the iOS bundle id for the
        /// Apple store and the Google Play one for Google Play.
        /// </summary>
        public void Load(IList<ProductVO> list)
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            
            ProductList = new Dictionary<string, ProductVO>();

            foreach(var productVO in list)
            {
                // The first entry for an id wins; later duplicates are only logged.
                if(!ProductList.ContainsKey(productVO.Id))
                {
                    // A provisional price text such as "4.99 USD", shown until OnInitialized
                    // overwrites it with the store's localized price string.
                    productVO.LocalizedCost = productVO.Cost + " "+ productVO.CurrencyCode;
                    ProductList.Add(productVO.Id, productVO);
                    builder.AddProduct(productVO.Id, ZendenorToUnityProductType(productVO.ProductType), new IDs()
                    {
                        { productVO.IOSInAppPurchaseBundleId, AppleAppStore.Name },
                        { productVO.GooglePlayInAppPurchaseBundleId, GooglePlay.Name },
                    });
                }
                else
                {
                    Debug.LogWarning("duplicated product id : " + productVO.Id);
                }
            }

            // Initialization is asynchronous and ends in either OnInitialized or
            // OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }
        
        /// <summary>
        /// Before OnInitialized the request is dropped after an error log, and the callback is
        /// neither stored nor called.
        /// </summary>
        public void Purchase(string id, Action<ProductPurchaseResultVO> callback)
        {
            if(isReady)
            {
                Debug.Log("start purchase process : " + id);
                purchaseCallback = callback;
                controller.InitiatePurchase(id);
            }
            else
            {
                Debug.LogError("Shop Not Ready");
            }
        }
        
        /// <summary>
        /// On failure isReady stays false, so every later Purchase is refused.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError(error);
        }
        
        /// <summary>
        /// Decides whether a receipt carries what SubscriptionManager needs. Apple, Amazon and Mac
        /// store receipts pass once Store and Payload exist. Google Play receipts need the nested
        /// chain Payload, json and developerPayload to decode, and the developer payload must hold
        /// both trial keys. Any other store, or a null payload, fails.
        /// </summary>
        private bool checkIfProductIsAvailableForSubscriptionManager(Dictionary<string, object> receipt_wrapper)
        {
            if (!receipt_wrapper.ContainsKey("Store") || !receipt_wrapper.ContainsKey("Payload"))
            {
                Debug.Log("The product receipt does not contain enough information");
                return false;
            }
            var store = (string)receipt_wrapper["Store"];
            var payload = (string)receipt_wrapper["Payload"];
            
            if (payload != null)
            {
                switch (store)
                {
                    case GooglePlay.Name:
                    {
                        // Payload is itself a JSON string, its json field is another JSON string
                        // holding developerPayload, and that value is JSON again.
                        var payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(payload);
                        if (!payload_wrapper.ContainsKey("json"))
                        {
                            Debug.Log("The product receipt does not contain enough information, the 'json' field is missing");
                            return false;
                        }
                        
                        var original_json_payload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode((string)payload_wrapper["json"]);
                        if (original_json_payload_wrapper == null || !original_json_payload_wrapper.ContainsKey("developerPayload"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the 'developerPayload' field is missing");
                                return false;
                            }

                            var developerPayloadJSON = (string)original_json_payload_wrapper["developerPayload"];
                            var developerPayload_wrapper = (Dictionary<string, object>)MiniJson.JsonDecode(developerPayloadJSON);
                            if (developerPayload_wrapper == null || !developerPayload_wrapper.ContainsKey("is_free_trial") || !developerPayload_wrapper.ContainsKey("has_introductory_price_trial"))
                            {
                                Debug.Log("The product receipt does not contain enough information, the product is not purchased using 1.19 or later");
                                return false;
                            }
                        
                        return true;
                    }
                    case AppleAppStore.Name:
                    case AmazonApps.Name:
                    case MacAppStore.Name:
                        return true;
                    default:
                        return false;
                }
                
                    
            }
            else
            {
                return false;
            }
        }
        
       
        /// <summary>
        /// Returns Pending in every case, so the store keeps the transaction open until
        /// ConfirmPurchase calls ConfirmPendingPurchase for it.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            bool validPurchase = true;
            
            // Validation runs only when the game config enables it; otherwise every purchase
            // counts as valid.
            if (gameDataModel != null && gameDataModel.GameConfigs != null && gameDataModel.GameConfigs.IAPValidation) 
            { 
                // The validator checks the receipt against the embedded Google Play and Apple key
                // data and the app identifier, and throws IAPSecurityException when the receipt
                // fails.
                var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
                try
                {
                    IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);
                    Debug.Log("Receipt is valid. Contents:");
                    foreach (IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);
                    }
                }
                catch (IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    // An invalid receipt sends nothing to the server, yet the method still returns
                    // Pending.
                    validPurchase = false;
                }
            }
            
            

            if (validPurchase)
            {
                string receipt;
                string signature;
                
                GetReceiptAndSignature(e.purchasedProduct, out receipt, out signature);
                
                // Subscriptions are reported with their remaining time from the receipt; other
                // products go straight to the server with a duration of zero.
                if (e.purchasedProduct.definition.type == ProductType.Subscription)
                {
                    UpdateSubscriptionValidity(e.purchasedProduct);
                } 
                else
                {
                    purchasePackCommand.Fire(new PurchasePackRequestVO(e.purchasedProduct.definition.id, receipt, signature, 0));
                }
            }
            return PurchaseProcessingResult.Pending;
        }

        /// <summary>
        /// Reads the Unity receipt wrapper, whose Payload becomes the receipt. On Android the
        /// payload is decoded again and its json and signature fields are returned instead; on
        /// other platforms the whole payload is the receipt and the signature stays empty.
        /// </summary>
        private void GetReceiptAndSignature(Product product, out string receipt, out string signature)
        {
            var receiptData = MiniJSON.Json.Deserialize(product.receipt) as Dictionary<string, object>;
            var store = receiptData["Store"] as string;
            var transactionId = receiptData["TransactionID"] as string;
            
            receipt = receiptData["Payload"] as string;
            signature = string.Empty;
            
            if (Application.platform == RuntimePlatform.Android)
            {
                // For Android
                var payload_wrapper = MiniJSON.Json.Deserialize(receipt) as Dictionary<string, object>;
                
                // Extract the receipt data (GooglePlay only)
                receipt = payload_wrapper["json"] as string;
                
                signature = payload_wrapper["signature"] as string;
            }
        }

        /// <summary>
        /// Called once the server has accepted the purchase; it relies on the controller stored by
        /// OnInitialized.
        /// </summary>
        public void ConfirmPurchase(string id)
        {
            Debug.Log("purchase confirmed");

            var product = controller.products.WithID(id);
            // Completes the transaction that ProcessPurchase left pending.
            controller.ConfirmPendingPurchase(product);
            
            string receipt, signature;
            
            GetReceiptAndSignature(product, out receipt, out signature);

            TimeSpan t = TimeSpan.MinValue;
   
            // Revenue is logged with the store-specific id, the localized price and ISO currency,
            // plus the same receipt and signature that were sent to the server.
            analyticsManager.LogRevenue(product.definition.storeSpecificId, product.metadata.localizedPrice, product.metadata.isoCurrencyCode, receipt, signature);
            analyticsManager.LogEvent("IAP_Success", String.Empty, -1, product.definition.id);

            if (purchaseCallback != null)
            {
                // The success result carries the transaction id, the full receipt, the price and
                // the currency.
                ProductPurchaseResultVO result = new ProductPurchaseResultVO(true, id, String.Empty,product.transactionID, product.receipt, product.metadata.localizedPrice, product.metadata.isoCurrencyCode, "", product.definition.storeSpecificId);
                purchaseCallback(result);
            }
        }
        
        /// <summary>
        /// The stored purchase callback is not called on failure; only an error log and an
        /// IAP_Failure event are produced.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.LogError(String.Format("Failed to purchase {0} : {1}", product, reason));
            analyticsManager.LogEvent("IAP_Failure", reason.ToString(), -1, product.definition.id);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            
            Debug.Log("Shop succesfuly initialized");
            // Subscriptions are re-checked here, so each active one is reported to the server with
            // its remaining time on every start.
            foreach(var p in controller.products.all)
            {
                Debug.Log(p.metadata.localizedTitle);
                Debug.Log(p.metadata.localizedDescription);
                Debug.Log(p.metadata.localizedPriceString);

                ProductVO prodVO;
                if(ProductList.TryGetValue(p.definition.id, out prodVO))
                {
                    // Replaces the provisional "cost currency" text set in Load.
                    prodVO.LocalizedCost = p.metadata.localizedPriceString;
                }

                //subscription
                if (p.definition.type == ProductType.Subscription)
                {
                    UpdateSubscriptionValidity(p);
                }
            }
            // Set last, so Purchase is refused until every product has been processed.
            isReady = true;
        }

        /// <summary>
        /// Uses m_AppleExtensions, which OnInitialized sets. Products without a receipt, or whose
        /// receipt fails the availability check, are skipped without any log.
        /// </summary>
        private void UpdateSubscriptionValidity(Product product)
        {
            if (product.definition.type == ProductType.Subscription && product.receipt != null)
            {
                var receiptData = MiniJSON.Json.Deserialize(product.receipt) as Dictionary<string, object>;

                if (checkIfProductIsAvailableForSubscriptionManager(receiptData))
                {
                    var introductory_info_dict = m_AppleExtensions.GetIntroductoryPriceDictionary();
                    // Introductory price info is looked up by store-specific id and is null when
                    // the dictionary is missing or lacks that id.
                    var intro_json = (introductory_info_dict == null || !introductory_info_dict.ContainsKey(product.definition.storeSpecificId)) ? null : introductory_info_dict[product.definition.storeSpecificId];
                    var subscriptionManager = new SubscriptionManager(product, intro_json);
                    var info = subscriptionManager.getSubscriptionInfo();
                    // Only a definite True sends anything; any other result is ignored.
                    if (info.isSubscribed() == Result.True)
                    {
                        var t = info.getRemainingTime();
                        
                        string receipt, signature;
                        GetReceiptAndSignature(product, out receipt, out signature);
                        // Remaining time is sent in whole seconds, truncated, so 2 days and 3
                        // hours gives 183600.
                        PurchasePackRequestVO purchasePackRequestVO = new PurchasePackRequestVO(product.definition.id, receipt, signature, (int)t.TotalSeconds);
                        purchasePackCommand.Fire(purchasePackRequestVO);
                    }
                }
            }
        }
    }
}
