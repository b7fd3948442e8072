/*
 * Fires the load-game-data command with a null request and waits for the game-data-ready signal,
 * asserting each frame that elapsed time is under timeout. The handler detaches itself, ends the
 * wait, and checks that the model's game configs and environment model are set. It is attached
 * before firing, so a signal raised during Fire is not missed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class GetGameDataTest : MonoBehaviour
	{
		[Inject]
		private LoadGameDataCommand loadGameDataCommand;
		[Inject]
		private GameDataModel gameDataModel;
		[Inject]
		private ModelSignal.GameDataModelReadySignal gameDataModelReadySignal;

		private bool isLoaded;
		private TestsManager testsManager;
		[SerializeField]
		private float timeout = 3f;

		public void OnGameDataLoaded()
		{
			gameDataModelReadySignal -= OnGameDataLoaded;
			isLoaded = true;
			
			testsManager.Assert(gameDataModel.GameConfigs != null, "Game configs are null, something wrong with gamedata model");
			testsManager.Assert(gameDataModel.EnvironmentModel != null, "EnvironmentModel is null, something wrong with gamedata model");
		}

		[RagnaTest]
		public IEnumerator GetGameData(TestsManager testsManagerInstance)
		{
			gameDataModelReadySignal += OnGameDataLoaded;
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;

			loadGameDataCommand.Fire(null);
			while (!isLoaded)
			{

				yield return null;
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "get game data timeout");
			}
		}
	}
}
