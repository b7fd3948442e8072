// Stand-in for the Amplitude Unity SDK (Amplitude): keeps the events it is sent instead of uploading them.
using System.Collections.Generic;

public class Amplitude
{
	public static readonly Amplitude Instance = new Amplitude();

	public readonly List<(string Name, IDictionary<string, object> Properties)> Events = new List<(string, IDictionary<string, object>)>();

	public void init(string apiKey)
	{
	}

	public void logEvent(string evt, IDictionary<string, object> properties)
	{
		Events.Add((evt, properties));
	}

	public void logRevenue(string productId, int quantity, double price, string receipt, string receiptSignature)
	{
	}
}

