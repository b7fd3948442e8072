namespace Zendenor
{
	using UnityEngine;

	/** A log output **/
	public interface ILogger
	{
		void Log(LogType type, string message);
	}
}
