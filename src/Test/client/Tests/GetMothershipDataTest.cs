/*
 * Fires the get-mothership-data command with a null request and waits until the mothership-changed
 * signal reaches OnMothershipLoaded or timeout passes. The handler unsubscribes first, so a later
 * change signal does not rerun the checks. It then asserts that a mothership exists and has at
 * least one structure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class GetMothershipDataTest : MonoBehaviour
	{
		[Inject]
		private GetMothershipDataCommand getMothershipDataCommand;
		[Inject]
		private MothershipModel mothershipModel;
		[Inject]
		private ModelSignal.MothershipChangedSignal mothershipChangedSignal;

		private bool isLoaded;
		private TestsManager testsManager;
		[SerializeField]
		private float timeout = 3f;

		public void OnMothershipLoaded()
		{
			mothershipChangedSignal -= OnMothershipLoaded;
			isLoaded = true;
			
			testsManager.Assert(mothershipModel.Mothership != null, "could not load motheship model");
			testsManager.Assert(mothershipModel.Mothership.Structures.Count > 0, "No structures in mothership");
		}

		[RagnaTest]
		public IEnumerator GetMothershipData(TestsManager testsManagerInstance)
		{
			mothershipChangedSignal += OnMothershipLoaded;
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;

			getMothershipDataCommand.Fire(null);
			while (!isLoaded)
			{

				yield return null;
				// The loop rechecks isLoaded only after each yield, so completion is seen on the
				// frame after the signal.
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "get mothership data timeout");
			}
		}
	}
}
