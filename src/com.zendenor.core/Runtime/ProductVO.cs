/*
 * Describes one purchasable product: its game id and one id per store, display text, reward
 * values, an opaque data payload, its purchase kind, and a price with a currency code. Every value
 * is fixed at construction except LocalizedCost, which code in the same assembly fills in; the
 * mock shop, for example, sets it to Cost followed by CurrencyCode.
 */
namespace Zendenor
{
	using System;
	using System.Collections.Generic;

	public class ProductVO
	{
		public enum Type
		{
			Consumable,
			NonConsumable,
			Subscription
		}

		public ProductVO(string id, string name, string description, IList<int> rewards, object data, Type productType, string currencyCode, float cost, string iOSInAppPurchaseBundleId, string googlePlayInAppPurchaseBundleId)
		{
			this.Id = id;
			this.Name = name;
			this.Description = description;
			this.Rewards = rewards;
			this.Data = data;
			this.ProductType = productType;
			this.CurrencyCode = currencyCode;
			this.Cost = cost;
			this.IOSInAppPurchaseBundleId = iOSInAppPurchaseBundleId;
			this.GooglePlayInAppPurchaseBundleId = googlePlayInAppPurchaseBundleId;
		}

		public string Id { get; private set; }

		public string Name { get; private set; }

		public string Description { get; private set; }

		public IList<int> Rewards { get; private set; }

		public object Data { get; private set; }

		public Type ProductType { get; private set; }

		public string CurrencyCode { get; private set; }

		public float Cost { get; private set; }

		public string LocalizedCost { get; internal set; }

		public string IOSInAppPurchaseBundleId { get; private set; }

		public string GooglePlayInAppPurchaseBundleId { get; private set; }
	}
}
