using System;
using System.IO;
using GameSparks.Core;
using GameSparks.Api.Messages;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriroTia.Tests
{
	// The game as the start joins it (examples/Host), on the start's server replies, which a test may override.
	public static class Game
	{
		/// <summary>
		/// A fresh temporary directory per start, so replies written by an earlier test never carry
		/// over.
		/// </summary>
		public static string Server { get; private set; }

		// Fresh engine, server and project context; loads the first scene ("Loading", or "Test" for the in-game tests).
		public static void Start(bool test = false, string server = "server")
		{
			// Engine and GameSparks state is static and would survive between tests. It is reset
			// here, and tests never run in parallel.
			UnityHost.Reset();
			GS.Reset();
			GameSparksSettings.ApiKey = null; // on no server environment yet
			GS.GameSparksAvailable = null;
			GS.GameSparksAuthenticated = null;
			ScriptMessage.Listener = null;
			Server = Directory.CreateTempSubdirectory("briro-server-").FullName;
			// a test's own replies first, then the overlay's, then the start's
			Host.Program.Start(string.Join(Path.PathSeparator, Server, Path.Combine(AppContext.BaseDirectory, server),
				Path.Combine(AppContext.BaseDirectory, "server")), test);
		}

		// The start, from Loading to the Game scene.
		public static void StartToGameScene(string server = "server")
		{
			Start(server: server);
			Assert.True(RunUntil(() => SceneManager.GetActiveScene().name == "Game"), "the Game scene did not load");
			// One more second of frames after the Game scene is active.
			UnityHost.Run(1f);
		}

		// What the server answers to a service from now on: {"scriptData":{"Success":true,"Data":...}} or {"error":...}.
		public static void Reply(string serviceId, string json) => File.WriteAllText(Path.Combine(Server, serviceId + ".json"), json);

		/// <summary>
		/// Runs frames of 1/30 s, so 5 s means at most 150 frames, not wall time. It returns true
		/// at once if already done, and checks once more after the last frame.
		/// </summary>
		public static bool RunUntil(Func<bool> done, float seconds = 30f)
		{
			for (float t = 0; t < seconds; t += 1f / 30f)
			{
				if (done()) return true;
				UnityHost.Frame();
			}
			return done();
		}

		/// <summary>
		/// Uses the scene's container once a SceneContext exists, otherwise the project's.
		/// </summary>
		public static DiContainer Container => UnityEngine.Object.FindObjectOfType<SceneContext>()?.Container ?? ProjectContext.Instance.Container;

		public static T Resolve<T>() where T : class => Container.Resolve<T>();
	}
}
