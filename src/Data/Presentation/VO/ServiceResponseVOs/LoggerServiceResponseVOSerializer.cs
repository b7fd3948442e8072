/*
 * Maps a logger response that carries no fields. Reading yields a new empty
 * LoggerServiceResponseVO for any non-null input, and writing always yields an empty data object.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class LoggerServiceResponseVOSerializer : BaseDataSerializer<LoggerServiceResponseVO>
	{
		public LoggerServiceResponseVOSerializer()
		{
		}
		public override LoggerServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				return new LoggerServiceResponseVO();
			}
			return null;
		}
		public override IDataObject ToIDataObject(LoggerServiceResponseVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
			}
			return result;
		}
	}
}
