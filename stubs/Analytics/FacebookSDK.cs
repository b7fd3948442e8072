// Stand-in for the Facebook Unity SDK (Facebook.Unity): keeps the app events it is sent instead of uploading them.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		public static readonly List<(string Name, Dictionary<string, object> Parameters)> AppEvents = new List<(string, Dictionary<string, object>)>();

		public static bool IsInitialized { get; private set; }

		public static void Init()
		{
			IsInitialized = true;
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			CheckInit();
			AppEvents.Add((logEvent, parameters));
		}

		public static void LogPurchase(decimal logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			CheckInit();
		}

		private static void CheckInit()
		{
			if (!IsInitialized)
				throw new InvalidOperationException("FB.Init() has not been called");
		}
	}
}
