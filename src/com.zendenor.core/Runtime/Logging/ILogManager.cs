/*
 * Empty interface with no members; LogManager implements it as written.
 */
namespace Zendenor
{
	public interface ILogManager
	{
	}
}
