namespace Zendenor
{
	/** Logs to the Unity console **/
	public class UnityLogger : ILogger
	{
	}
}
