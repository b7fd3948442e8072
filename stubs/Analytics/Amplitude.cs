// Stand-in for the Amplitude Unity SDK (Amplitude): keeps the events and revenues it is sent instead of uploading them.
using System.Collections.Generic;

public class Amplitude
{
	public static readonly Amplitude Instance = new Amplitude();

	public readonly List<(string Name, IDictionary<string, object> Properties)> Events = new List<(string, IDictionary<string, object>)>();
	public readonly List<(string ProductId, int Quantity, double Price)> Revenues = new List<(string, int, double)>();

	public string ApiKey { get; private set; }

	public void init(string apiKey)
	{
		ApiKey = apiKey;
	}

	public void logEvent(string evt, IDictionary<string, object> properties)
	{
		Events.Add((evt, properties));
	}

	public void logRevenue(string productId, int quantity, double price, string receipt, string receiptSignature)
	{
		Revenues.Add((productId, quantity, price));
	}
}

