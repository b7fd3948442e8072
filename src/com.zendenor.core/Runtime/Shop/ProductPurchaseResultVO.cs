/*
 * Immutable outcome of a purchase attempt: success flag, product and store ids, message,
 * transaction id, receipt, signature, and price as a decimal with its currency.
 */
namespace Zendenor
{
	public class ProductPurchaseResultVO
	{
		/// <summary>
		/// Arguments put transactionId before receipt, unlike the property order; the mock shop
		/// passes one id as product, transaction and store id.
		/// </summary>
		public ProductPurchaseResultVO(bool success, string productId, string message, string transactionId, string receipt, decimal price, string currency, string signature, string storeProductId)
		{
			Success = success;
			ProductId = productId;
			Message = message;
			TransactionId = transactionId;
			Receipt = receipt;
			Price = price;
			Currency = currency;
			Signature = signature;
			StoreProductId = storeProductId;
		}

		public bool Success { get; private set; }

		public string ProductId { get; private set; }

		public string Message { get; private set; }

		public string Receipt { get; private set; }

		public string TransactionId { get; private set; }

		public string Currency { get; private set; }

		public decimal Price { get; private set; }

		public string Signature { get; private set; }

		public string StoreProductId { get; private set; }
	}
}
