/*
 * Empty generic interface: it declares no members for its implementers.
 */
namespace Zendenor
{
	public interface IPrefabsPool<T>
	{
	}
}
