/*
 * Logs analytics events, with a property dictionary or with a label, level and item id, and
 * revenue.
 */
namespace Zendenor
{
	using System.Collections.Generic;

	public interface IAnalyticsManager
	{
		void LogEvent(string eventName, IDictionary<string, object> properties = null);

		void LogEvent(string eventName, string label, int level, string itemId);

		void LogRevenue(string productId, decimal price, string currency, string receipt, string signature);
	}
}
