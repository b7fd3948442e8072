/*
 * Empty interface: it declares no members for its implementers.
 */
namespace Zendenor
{
	public interface IResourcesManager
	{
	}
}
