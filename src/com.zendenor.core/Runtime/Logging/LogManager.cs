namespace Zendenor
{
	using System.Collections.Generic;
	using UnityEngine;
	using Zenject;

	/** Hands each message to every bound logger **/
	public class LogManager : ILogManager
	{
		[Inject]
		private List<ILogger> loggers;

		public void Log(LogType type, string message)
		{
			foreach (var logger in loggers)
			{
				logger.Log(type, message);
			}
		}
	}
}
