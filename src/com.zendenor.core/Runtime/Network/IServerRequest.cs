namespace Zendenor
{
	using System;

	public interface IServerRequest<TSelf, TResponse>
		where TSelf : IServerRequest<TSelf, TResponse>
		where TResponse : IServerResponse
	{
		string ServiceId { get; set; }

		IDataObject Data { get; }

		void Send(Action<TResponse> response);
	}
}
