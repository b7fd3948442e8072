/*
 * Fires the get-user-data command with a null request and waits for the map-model-changed signal,
 * asserting each frame that elapsed time is under timeout. The handler checks the mothership
 * model, which must exist and hold at least one structure. It detaches itself before checking, so
 * only the first signal is tested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class GetUserDataTest : MonoBehaviour
	{
		[Inject]
		private GetUserDataCommand getUserDataCommand;
		[Inject]
		private MothershipModel mothershipModel;
		[Inject]
		private ModelSignal.MapModelChangedSignal mapModelChangedSignal;

		private bool isLoaded;
		private TestsManager testsManager;
		[SerializeField]
		private float timeout = 3f;

		public void OnUserDataLoaded()
		{
			mapModelChangedSignal -= OnUserDataLoaded;
			isLoaded = true;
			
			testsManager.Assert(mothershipModel.Mothership != null, "mothership data is null");
			testsManager.Assert(mothershipModel.Mothership.Structures.Count > 0, "mothership structure count == 0");
		}

		[RagnaTest]
		public IEnumerator GetMothershipData(TestsManager testsManagerInstance)
		{
			mapModelChangedSignal += OnUserDataLoaded;
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;

			getUserDataCommand.Fire(null);
			while (!isLoaded)
			{

				yield return null;
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "get user data timeout");
			}
		}
	}
}
