/*
 * Shop that reports any loaded product as bought without contacting a store. Load must run first:
 * it indexes products by Id, formats each LocalizedCost and marks the shop ready.
 */
namespace Zendenor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class MockProductShopManager : IProductShopManager
	{
		public IDictionary<string, ProductVO> ProductList { get; private set; }

		private bool isReady;

		public void Load(IList<ProductVO> list)
		{
			ProductList = new Dictionary<string, ProductVO>();
			foreach (var item in list)
			{
				// E.g. Cost 0.99 and code USD give "0.99 USD", formatted with the current culture.
				item.LocalizedCost = item.Cost + " " + item.CurrencyCode;
				ProductList.Add(item.Id, item);
			}
			isReady = true;
		}

		public void Purchase(string id, Action<ProductPurchaseResultVO> callback)
		{
			var msg = string.Empty;
			var isSuccessful = false;
			// The callback runs only when the shop is ready and the id matches; otherwise it is
			// never called.
			if (isReady)
			{
				foreach (var product in ProductList)
				{
					if (product.Key == id)
					{
						isSuccessful = true;
						var productResult = new ProductPurchaseResultVO(isSuccessful, id, msg, id, string.Empty, (decimal)product.Value.Cost, product.Value.CurrencyCode, null, id);
						callback(productResult);
						break;
					}
				}
			}
			else
			{
				msg = "Shop Not Ready";
			}
		}

		public void ConfirmPurchase(string id)
		{

		}
	}
}
