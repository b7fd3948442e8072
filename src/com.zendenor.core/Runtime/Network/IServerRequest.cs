/*
 * Request typed by itself and an IServerResponse; declares no members.
 */
namespace Zendenor
{
	public interface IServerRequest<TSelf, TResponse>
		where TSelf : IServerRequest<TSelf, TResponse>
		where TResponse : IServerResponse
	{
	}
}
