/*
 * Empty interface; IServerRequest constrains its response type to it.
 */
namespace Zendenor
{
	public interface IServerResponse
	{
	}
}
