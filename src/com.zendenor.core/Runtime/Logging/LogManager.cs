/*
 * Empty class implementing ILogManager, which asks for no members.
 */
namespace Zendenor
{
	public class LogManager : ILogManager
	{
	}
}
