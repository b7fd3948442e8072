/*
 * Empty class implementing ILogger, which asks for no members.
 */
namespace Zendenor
{
	public class UnityLogger : ILogger
	{
	}
}
