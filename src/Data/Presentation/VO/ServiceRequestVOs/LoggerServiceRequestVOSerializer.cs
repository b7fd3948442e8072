/*
 * Maps a logger request with two string fields, "LogLevel" and "Message", to and from a data
 * object. Reading returns null only for a null input.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class LoggerServiceRequestVOSerializer : BaseDataSerializer<LoggerServiceRequestVO>
	{
		public LoggerServiceRequestVOSerializer()
		{
		}
		public override LoggerServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Strings are read without a presence check, so whatever GetString yields for a
				// missing key passes straight into the VO.
				string LogLevel_result = data.GetString("LogLevel");

					string Message_result = data.GetString("Message");

				
				return new LoggerServiceRequestVO(LogLevel_result, Message_result);
			}
			return null;
		}
		public override IDataObject ToIDataObject(LoggerServiceRequestVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
				result.AddString("LogLevel", data.LogLevel);
				result.AddString("Message", data.Message);
			}
			return result;
		}
	}
}
