using System;
using System.Collections.Generic;
using Zendenor;

namespace BriroTia.Tests
{
	public class TestServiceCaller
	{
		public event Action<IDataObject, IDictionary<string, string>, IList<IDataObject>> Result;

		private readonly string serviceId;

		public TestServiceCaller(string serviceId)
		{
			this.serviceId = serviceId;
		}

		public void Execute(IDataObject data)
		{
			new GameSparksServerRequest { ServiceId = serviceId, Data = data }.Send(OnResponse);
		}

		private void OnResponse(GameSparksServerResponse response)
		{
			IList<IDataObject> messages = response.Data.ContainsKey("Messages") ? response.Data.GetDataObjectList("Messages") : null;
			if (Result != null)
			{
				Result(response.Data, response.Errors, messages);
			}
		}
	}
}
