namespace Zendenor
{
	using UnityEngine;

	public interface ILogManager
	{
		void Log(LogType type, string message);
	}
}
