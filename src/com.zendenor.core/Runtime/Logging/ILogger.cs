/*
 * Empty interface with no members; UnityLogger implements it as written.
 */
namespace Zendenor
{
	public interface ILogger
	{
	}
}
