/*
 * Converts GetServerEnvironmentRequestVO to and from IDataObject using the keys "Version" and
 * "Platform". The Platform enum is stored as its int value.
 */
using System;
using Zendenor;

namespace BriroTia
{
	public class GetServerEnvironmentRequestVOSerializer : BaseDataSerializer<GetServerEnvironmentRequestVO>
	{
		public GetServerEnvironmentRequestVOSerializer()
		{
		}

		override public GetServerEnvironmentRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				string version = data.GetString("Version");
				// A missing or null "Platform" entry becomes (Platform)0. Any other int is cast
				// without checking that it names a defined member.
				Platform platform = (Platform)(data.ContainsKey("Platform") && data.GetInt("Platform") != null ? data.GetInt("Platform").Value : 0);


				return new GetServerEnvironmentRequestVO(version, platform);
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetServerEnvironmentRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddString("Version", data.Version);
				dataObject.AddInt("Platform", (int)data.Platform);
			}

			return dataObject;
		}
	}
}
