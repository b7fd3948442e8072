/*
 * Base for typed server requests: a service id, data starting as an empty DataObject, and an
 * abstract Send that reports its response.
 */
namespace Zendenor
{
	using System;

	public abstract class ServerRequest<TSelf, TResponse> : IServerRequest<TSelf, TResponse>
		where TSelf : ServerRequest<TSelf, TResponse>
		where TResponse : IServerResponse
	{
		public string ServiceId { get; set; }

		public IDataObject Data { get; set; } = new DataObject();

		public abstract void Send(Action<TResponse> response);
	}
}
