/*
 * Converts between the generic IDataObject and the GameSparks GSData type. Going to GSData wraps
 * the object's Data in a GSRequestData. Coming back copies each BaseData entry and turns nested
 * GSData values into nested data objects recursively. Neither direction checks for null input.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zendenor;
	using GameSparks.Core;

	public class GSDataSerializer : IDataSerializer<GSData>
	{
		public GSDataSerializer()
		{
		}

        private static GSRequestData ParseServerData(IDataObject serverRequestData)
        {
            GSRequestData serverResquestData = new GSRequestData(serverRequestData.Data);

            return serverResquestData;
        }

        private static IDataObject ParseGSServerData(GSData gsRequestData)
        {
            IDataObject serverData = new DataObject();
            foreach (KeyValuePair<string, object> data in gsRequestData.BaseData)
            {
                // check if it's dictionary
                if (data.Value is GSData)
                {
                    // Only values that are GSData themselves are converted; any other value,
                    // including a list, is added as it is.
                    serverData.AddDataObject(data.Key, ParseGSServerData(data.Value as GSData));
                }
                else
                {
                    serverData.Add(data.Key, data.Value);
                }
            }

            return serverData;
        }

        public GSData FromIDataObject(IDataObject data)
        {
            return ParseServerData(data);
        }

        public IDataObject ToIDataObject(GSData data)
        {
            return ParseGSServerData(data);
        }

    }
}
