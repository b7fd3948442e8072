/*
 * Asks the server for the environment that matches a version and platform, then checks that the
 * client ends up on the expected server. Version, platform and server name come from inspector
 * fields unless TestsManager supplies launch arguments of the same names, and the chosen version
 * and server are recorded on the current result. After firing the command, the coroutine waits for
 * GameSparks to become unavailable and then available again, while OnGSAvailable fires
 * authentication on each server-available signal.
 */
using System;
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
	public class GetServerEnvironmentTest : MonoBehaviour
	{
		[Inject]
		private ServerModel serverModel;
		[Inject]
		private GetServerEnvironmentCommand getServerEnvironmentCommand;

		[Inject]
		private AuthenticateCommand authCommand;

		[Inject]
		private GameSparksManager gameSparksManager;
		
		[Inject]
		private ServerSignal.ServerAvailableSignal serverAvailableSignal;
		
		[SerializeField]
		private string VersionNumber = "0.0.0";
		[SerializeField]
		private Platform RuntimePlatform;
		[SerializeField]
		private string ExpectedServerName = "DEV";
		
		private TestsManager testsManager;
		[SerializeField]
		private float timeout = 3f;
		
		public void OnGSAvailable(Ref<bool> available)
		{
			Debug.Log("Authenticate");
			authCommand.Fire();
		}
		
		public void OnLoginComplete(AuthenticaticationResponseVO response)
		{
			serverAvailableSignal -= OnGSAvailable;

			testsManager.Assert(!response.IsMaintenance, "Maintenance mode is active");
			testsManager.Assert(!response.IsUpdateNeeded, "Update needed");
			testsManager.Assert(!string.IsNullOrEmpty(response.UserId), "user id is null or empty");
		}
		
		
		[RagnaTest]
		public IEnumerator GetServerEnvironment(TestsManager testsManagerInstance)
		{
			serverAvailableSignal += OnGSAvailable;
			string version;
			if (TestsManager.TryGetArgsValue("version", out version))
			{
				VersionNumber = version;
			}
			string platform;
			if (TestsManager.TryGetArgsValue("platform", out platform))
			{
				// Enum.Parse throws if the argument is not the name of a Platform member, and the
				// match is case-sensitive.
				RuntimePlatform = (Platform) Enum.Parse(typeof(Platform), platform);
			}
			testsManager = testsManagerInstance;
			testsManager.CurrentResult.Version = VersionNumber;
			
			GetServerEnvironmentRequestVO vo = new GetServerEnvironmentRequestVO(VersionNumber, RuntimePlatform);
			getServerEnvironmentCommand.Fire(vo);

			// This first wait has no timeout and lasts until GameSparks reports unavailable after
			// the environment request.
			while (GameSparks.Core.GS.Available)
			{
				yield return null;
			}
			float t = 0;

			// Only the reconnect phase is timed, since t starts counting after the drop.
			while (!GameSparks.Core.GS.Available)
			{
				yield return null;
				t += Time.deltaTime;
				testsManager.Assert(t < timeout, "Server switch timeout");
			}
			
			string serverName;
			if (TestsManager.TryGetArgsValue("serverName", out serverName))
			{
				ExpectedServerName = serverName;
			}
			testsManager.CurrentResult.Server = ExpectedServerName;
			testsManager.Assert(serverModel.ServerName == ExpectedServerName, "Server name : " + serverModel.ServerName + " expecting :" + ExpectedServerName);
			yield return null;
		}
	}	
}
