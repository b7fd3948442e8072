/*
 * Starts GameSparks from a prefab and waits, within timeout, until it is both available and
 * authenticated. OnGSAvailable fires the authenticate command when the server-available signal
 * arrives. The handler is attached before setup and detached once the wait loop exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia.Tests
{
	public class GamesparksAuthTest : MonoBehaviour
	{
		[Inject]
		private AuthenticateCommand authCommand;

		[Inject]
		private ServerSignal.ServerAvailableSignal serverAvailableSignal;
		
		[SerializeField]
		private GameSparksUnity GameSparksPrefab;
		[SerializeField]
		private float timeout = 3f;
		
		public void OnGSAvailable(Ref<bool> available)
		{
			Debug.Log("Authenticate");
			authCommand.Fire();
		}
		
		
		[RagnaTest]
		public IEnumerator GamesparksAuth(TestsManager testsManager)
		{
			serverAvailableSignal += OnGSAvailable;
			PreloadingMediator.SetupGameSparks (GameSparksPrefab);
			
			float t = 0;
			
			while (!GameSparks.Core.GS.Available || !GameSparks.Core.GS.Authenticated)
			{
				yield return null;
				t += Time.deltaTime;
				testsManager.Assert(t < timeout, "GS authentication timeout");
			}
			serverAvailableSignal -= OnGSAvailable;
		}
	}	
}
