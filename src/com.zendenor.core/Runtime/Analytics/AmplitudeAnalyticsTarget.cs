/*
 * Sends events and revenue to Amplitude through its shared instance, initialized with the API key
 * on construction; revenue goes as quantity one with the price as a double, and the currency is
 * not passed.
 */
namespace Zendenor.Analytics
{
	using System.Collections.Generic;

	public class AmplitudeAnalyticsTarget : IAnalyticsTarget
	{
		private readonly Amplitude amplitude;

		public AmplitudeAnalyticsTarget(string apiKey)
		{
			amplitude = Amplitude.Instance;
			amplitude.init(apiKey);
		}

		public void LogEvent(string eventName, IDictionary<string, object> properties)
		{
			amplitude.logEvent(eventName, properties);
		}

		public void LogRevenue(string productId, decimal price, string currency, string receipt, string signature)
		{
			amplitude.logRevenue(productId, 1, (double)price, receipt, signature);
		}
	}
}
