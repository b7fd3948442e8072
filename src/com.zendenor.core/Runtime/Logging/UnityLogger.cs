namespace Zendenor
{
	using UnityEngine;

	/** Logs to the Unity console **/
	public class UnityLogger : ILogger
	{
		public void Log(LogType type, string message)
		{
			switch (type)
			{
				case LogType.Log:
					Debug.Log(message);
					break;
				case LogType.Warning:
					Debug.LogWarning(message);
					break;
				default:
					Debug.LogError(message);
					break;
			}
		}
	}
}
