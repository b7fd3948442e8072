/*
 * Empty interface with no members declared.
 */
namespace Zendenor
{
	public interface ISocialResult
	{
	}
}
