/*
 * Converts a log configuration value object to and from a key-value data object, using two integer
 * keys and two boolean keys. Reading falls back to 0 or false for any key that is absent or holds
 * no value, so a partial object still yields a complete LogConfigVO. Writing always emits all four
 * keys.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class LogConfigVOSerializer : BaseDataSerializer<LogConfigVO>
	{
		public LogConfigVOSerializer()
		{
		}
		/// <summary>
		/// Returns null for a null input. Otherwise, for example, {"MinLogLevel": 3} gives
		/// LogFileMaxCount 0, MinLogLevel 3, LogEnabled false and LogOnGamesparks false.
		/// </summary>
		public override LogConfigVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int LogFileMaxCount_result;
				if (data.ContainsKey("LogFileMaxCount") && data.GetInt("LogFileMaxCount").HasValue)
				{
					LogFileMaxCount_result = data.GetInt("LogFileMaxCount").Value;
				}
				else
				{
					LogFileMaxCount_result = 0;
				}

				int MinLogLevel_result;
				if (data.ContainsKey("MinLogLevel") && data.GetInt("MinLogLevel").HasValue)
				{
					MinLogLevel_result = data.GetInt("MinLogLevel").Value;
				}
				else
				{
					MinLogLevel_result = 0;
				}

				bool LogEnabled_result;
				if (data.ContainsKey("LogEnabled") && data.GetBoolean("LogEnabled").HasValue)
				{
					LogEnabled_result = data.GetBoolean("LogEnabled").Value;
				}
				else
				{
					LogEnabled_result = false;
				}

				bool LogOnGamesparks_result;
				if (data.ContainsKey("LogOnGamesparks") && data.GetBoolean("LogOnGamesparks").HasValue)
				{
					LogOnGamesparks_result = data.GetBoolean("LogOnGamesparks").Value;
				}
				else
				{
					LogOnGamesparks_result = false;
				}

				
				// Arguments are positional and must match the order of the LogConfigVO
				// constructor's parameters.
				return new LogConfigVO(LogFileMaxCount_result, MinLogLevel_result, LogEnabled_result, LogOnGamesparks_result);
			}
			return null;
		}
		/// <summary>
		/// A null input yields an empty DataObject, not null, and FromIDataObject reads that back
		/// as a config of zeros and false.
		/// </summary>
		public override IDataObject ToIDataObject(LogConfigVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
				result.AddInt("LogFileMaxCount", data.LogFileMaxCount);
				
				result.AddInt("MinLogLevel", data.MinLogLevel);
				
				result.AddBoolean("LogEnabled", data.LogEnabled);
				
				result.AddBoolean("LogOnGamesparks", data.LogOnGamesparks);
			}
			return result;
		}
	}
}
