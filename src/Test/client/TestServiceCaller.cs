/*
 * Lets tests call one server service by id. Execute sends a GameSparksServerRequest carrying the
 * given data. The response's errors are logged as warnings, and its data, errors and any Messages
 * list are passed to Result subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia.Tests
{
	public class TestServiceCaller
	{
		public event Action<IDataObject, IDictionary<string, string>, IList<IDataObject>> Result;

		private readonly string serviceId;

		[Inject]
		private ServerSignal.ServerRequestFailedSignal serverRequestFailedSignal;
		[Inject]
		private ServerSignal.ServerRequestSlowSignal serverRequestSlowSignal;
		[Inject]
		private ServerSignal.ServerRequestDone serverRequestDone;
		[Inject]
		private GameDataModel gameDataModel;

		public TestServiceCaller(string serviceId)
		{
			this.serviceId = serviceId;
			// Fields are injected from the project-wide container here because the object is built
			// with new rather than by Zenject.
			ProjectContext.Instance.Container.Inject(this);
		}

		public void Execute(IDataObject data)
		{
			new GameSparksServerRequest(serviceId, serverRequestFailedSignal, serverRequestSlowSignal, serverRequestDone, gameDataModel) { Data = data }.Send(OnResponse);
		}

		private void OnResponse(GameSparksServerResponse response)
		{
			// Messages is null when the response data lacks that key.
			IList<IDataObject> messages = response.Data.ContainsKey("Messages") ? response.Data.GetDataObjectList("Messages") : null;
			foreach (KeyValuePair<string, string> error in response.Errors)
			{
				Debug.LogWarning(serviceId + " answered " + error.Key + ": " + error.Value);
			}
			// Without subscribers the response is only logged.
			if (Result != null)
			{
				Result(response.Data, response.Errors, messages);
			}
		}
	}
}
