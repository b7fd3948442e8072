namespace Zendenor.Analytics
{
	using System.Collections.Generic;

	/** An analytics service that the analytics manager sends the events to **/
	public interface IAnalyticsTarget
	{
		void LogEvent(string eventName, IDictionary<string, object> properties);

		void LogRevenue(string productId, decimal price, string currency, string receipt, string signature);
	}
}
