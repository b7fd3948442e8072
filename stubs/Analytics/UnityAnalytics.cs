// Stand-in for Unity Analytics (UnityEngine.Analytics): keeps the events it is sent instead of uploading them.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<(string Name, IDictionary<string, object> Data)> Events = new List<(string, IDictionary<string, object>)>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add((customEventName, eventData));
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
		}
	}
}
