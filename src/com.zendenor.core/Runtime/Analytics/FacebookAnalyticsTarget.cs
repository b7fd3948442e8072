/*
 * Sends events and purchases to the Facebook SDK, initialized on construction; event properties
 * are passed as a new dictionary, and purchases carry the product id under fb_content_id.
 */
namespace Zendenor.Analytics
{
	using System.Collections.Generic;
	using Facebook.Unity;

	public class FacebookAnalyticsTarget : IAnalyticsTarget
	{
		public FacebookAnalyticsTarget()
		{
			FB.Init();
		}

		public void LogEvent(string eventName, IDictionary<string, object> properties)
		{
			FB.LogAppEvent(eventName, null, new Dictionary<string, object>(properties));
		}

		public void LogRevenue(string productId, decimal price, string currency, string receipt, string signature)
		{
			FB.LogPurchase(price, currency, new Dictionary<string, object> { { "fb_content_id", productId } });
		}
	}
}
