/*
 * Sends an OpenReward request through TestServiceCaller and checks the reply once Result fires,
 * failing if timeout passes first. OnResult treats a null request and slot indexes 0 and -1 as
 * invalid input that must produce errors. Any other slot must return no errors and at least one
 * message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class OpenRewardTest : MonoBehaviour
	{
		[Inject]
		private GameDataModel gameDataModel;
		[Inject]
		private PlayerModel playerModel;

		private bool isLoaded;
		private TestsManager testsManager;
		private TestServiceCaller serviceCaller;
		private OpenRewardServiceRequestVO requestVO;

		[SerializeField]
		private float timeout = 3f;
		
		private Zendenor.IDataSerializer<OpenRewardServiceRequestVO> requestSerializer = new OpenRewardServiceRequestVOSerializer();

		[RagnaTest]
		public IEnumerator OpenReward(TestsManager testsManagerInstance)
		{
			testsManager = testsManagerInstance;
			isLoaded = false;
			float t = 0;
			requestVO = new OpenRewardServiceRequestVO(0, null);
			serviceCaller = new TestServiceCaller("OpenReward");
			serviceCaller.Result += OnResult;
			serviceCaller.Execute(requestSerializer.ToIDataObject(requestVO));
			while (!isLoaded)
			{

				yield return null;
				t = t + Time.deltaTime;
				testsManager.Assert(t < timeout, "get user data timeout");
			}
		}
		
		private void OnResult(Zendenor.IDataObject response, IDictionary<string, string> errors, IList<Zendenor.IDataObject> messages)
		{
			serviceCaller.Result -= OnResult;
			isLoaded = true;
			
			// For example, a request with SlotIndex 0 takes this branch and passes only if errors
			// is non-empty.
			if (requestVO == null || requestVO.SlotIndex == 0 || requestVO.SlotIndex == -1)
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
