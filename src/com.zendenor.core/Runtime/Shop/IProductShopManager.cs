/*
 * Shop contract: products loaded from a list, held by string key, purchased with a result
 * callback, then confirmed by id.
 */
namespace Zendenor
{
	using System;
	using System.Collections.Generic;

	public interface IProductShopManager
	{
		IDictionary<string, ProductVO> ProductList { get; }

		void Load(IList<ProductVO> list);

		void Purchase(string id, Action<ProductPurchaseResultVO> callback);

		void ConfirmPurchase(string id);
	}
}
