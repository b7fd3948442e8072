/*
 * Fires the get-server-data command and waits for the server-model-ready signal, asserting each
 * frame that timeout has not passed. On the signal it detaches its handler, stops the wait, and
 * checks the season data in ServerModel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.Events;

namespace BriroTia.Tests
{
	public class GetServerDataTest : MonoBehaviour
	{
		[Inject]
		private ModelSignal.ServerModelReadySignal serverModelReadySignal;
		[Inject]
		private GetServerDataCommand getServerDataCommand;
		[Inject]
		private ServerModel serverModel;
		
		private bool isLoaded;
		private TestsManager testsManager;
		[SerializeField]
		private float timeout = 3f;
		
		public void OnServerDataLoaded()
		{
			serverModelReadySignal -= OnServerDataLoaded;
			isLoaded = true;
			
			// SeasonEndTime must be nonzero and SeasonRemainingTime's Value strictly positive, so
			// a season whose remaining time is exactly zero fails.
			testsManager.Assert(serverModel.SeasonEndTime != 0, "CycleVo SeasonEndTime is equal to 0");
			testsManager.Assert(serverModel.SeasonRemainingTime.Value > 0, "Cycle remaining time is <= 0");
		}

		[RagnaTest]
		public IEnumerator GetServerData(TestsManager testsManagerInstance)
		{
			serverModelReadySignal += OnServerDataLoaded;
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;
			
			getServerDataCommand.Fire(null);
			while (!isLoaded)
			{
				yield return null;
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "get server data timeout");
			}
		}
	}
}
