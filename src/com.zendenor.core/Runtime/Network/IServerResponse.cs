namespace Zendenor
{
	using System.Collections.Generic;

	public interface IServerResponse
	{
		string ServiceId { get; }

		string RequestId { get; }

		bool Success { get; }

		string OriginalData { get; }

		IDataObject Data { get; }

		IDictionary<string, string> Errors { get; }
	}
}
