/*
 * Forwards events to Unity Analytics as custom events and revenue as transactions, passing
 * product, price, currency, receipt and signature unchanged.
 */
namespace Zendenor.Analytics
{
	using System.Collections.Generic;
	using UnityAnalytics = UnityEngine.Analytics.Analytics;

	public class UnityAnalyticsTarget : IAnalyticsTarget
	{
		public void LogEvent(string eventName, IDictionary<string, object> properties)
		{
			UnityAnalytics.CustomEvent(eventName, properties);
		}

		public void LogRevenue(string productId, decimal price, string currency, string receipt, string signature)
		{
			UnityAnalytics.Transaction(productId, price, currency, receipt, signature);
		}
	}
}
