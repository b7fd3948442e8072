/*
 * Runs the game's in-game test suite by starting the Host program as a child process, then reads
 * its summary line and exit code. One test instead starts the game in test mode in-process and
 * reads the TestsManager result.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BriroTia.Tests
{
	// The game's own in-game tests, run by its TestsManager from the start as the README says.
	public class InGameTests
	{
		/// <summary>
		/// Starts dotnet on Host.dll from the test output folder. All standard output is read
		/// before WaitForExit, so a full output pipe cannot stall the child.
		/// </summary>
		static (int exit, string output) RunHost(string arguments)
		{
			var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll") + " " + arguments)
			{
				RedirectStandardOutput = true,
				WorkingDirectory = AppContext.BaseDirectory
			};
			using (var host = Process.Start(start))
			{
				string output = host.StandardOutput.ReadToEnd();
				host.WaitForExit();
				return (host.ExitCode, output);
			}
		}

		[Fact]
		public void TheFirstCommitTestsPassAgainstTheReplyFiles()
		{
			var (exit, output) = RunHost("test");

			// The whole suite reports ten passes and no failures.
			Assert.Contains("Tests done (version 0.0.0, server DEV): 10 passed, 0 failed", output);
			Assert.Equal(0, exit);
		}

		[Fact]
		public void ASelectedTestRunsAloneAgainstTheServer()
		{
			// tests= narrows the run to the named test class.
			var (exit, output) = RunHost("test tests=AddBuildingTest");

			Assert.Contains("1 passed, 0 failed", output);
			Assert.Equal(0, exit);
		}

		[Fact]
		public void ATestWhoseReplyIsAnErrorFailsWithIt()
		{
			Game.Start(true, "server-tests");
			// This error reply, in the test's own folder, takes precedence over the server-tests
			// overlay.
			Game.Reply("AddBuilding", "{\"error\":{\"GameException\":\"RC_NEGATIVE_ALERT_012\"}}");

			// Up to 60 s of frames; the null check keeps waiting while no TestsManager exists yet.
			Assert.True(Game.RunUntil(() => UnityEngine.Object.FindObjectOfType<TestsManager>()?.IsDone == true, 60f));

			Assert.Equal(new[] { "AddBuildingTest.AddBuildingToUserMap" }, UnityEngine.Object.FindObjectOfType<TestsManager>().CurrentResult.Failed);
		}

		[Fact]
		public void AFailingAssertAndAThrownExceptionAreReportedAsFailures()
		{
			var (exit, output) = RunHost("test tests=DebugTests");

			Assert.Contains("1 passed, 3 failed", output);
			Assert.Contains("DebugTests.FailingTest: testing failure", output);
			Assert.Contains("DebugTests.SimulateNullRef: NullReferenceException", output);
			// Any failure gives exit code 1.
			Assert.Equal(1, exit);
		}
	}
}
