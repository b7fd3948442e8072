/*
 * Sends an AddBuilding request built from inspector values to the server through TestServiceCaller
 * and checks the reply. The coroutine fires the call, then waits frame by frame until the Result
 * callback sets isLoaded, asserting each frame that elapsed time is still under timeout. The
 * callback unsubscribes itself and checks that no errors came back and at least one message did.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class AddBuildingTest : MonoBehaviour
	{
		[Inject]
		private GameDataModel gameDataModel;

		private bool isLoaded;
		private TestsManager testsManager;
		private TestServiceCaller serviceCaller;
		private AddBuildingRequestVO requestVO;

		[SerializeField]
		private Vector3 position;

		[SerializeField]
		private int buildingId;

		[SerializeField]
		private float timeout = 3f;
		
		private Zendenor.IDataSerializer<AddBuildingRequestVO> requestSerializer = new AddBuildingRequestVOSerializer();

		[RagnaTest]
		public IEnumerator AddBuildingToUserMap(TestsManager testsManagerInstance)
		{
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;
			// The argument order puts x before buildingId, then y and z; the final flag is passed
			// as false.
			requestVO = new AddBuildingRequestVO(position.x, buildingId, position.y, position.z, false);
			serviceCaller = new TestServiceCaller("AddBuilding");
			serviceCaller.Result += OnResult;
			serviceCaller.Execute(requestSerializer.ToIDataObject(requestVO));
			while (!isLoaded)
			{

				yield return null;
				// Time.deltaTime adds up game time, so at 60 fps with timeout 3 the assertion
				// starts failing after about 180 frames.
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "get user data timeout");
			}
		}
		
		private void OnResult(Zendenor.IDataObject response, IDictionary<string, string> errors, IList<Zendenor.IDataObject> messages)
		{
			serviceCaller.Result -= OnResult;
			isLoaded = true;
			
			if (requestVO == null)
			{
				testsManager.Assert(errors.Count > 0, "No error when sending null request");
			}
			else
			{
				testsManager.Assert(errors.Count == 0, "Unexpected error");
				testsManager.Assert(messages != null && messages.Count > 0, "Resources change message lacking");
			}
		}
	}
}
