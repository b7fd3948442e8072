/*
 * Coroutines that exercise the test runner's own outcomes: a failing assertion, a passing one, a
 * test that never ends, and one that throws. Each of the finite ones waits one frame before its
 * check, so its outcome arrives after the runner has resumed it once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BriroTia;
using Zenject;

namespace BriroTia.Tests
{
	public class DebugTests : MonoBehaviour
	{		
		public DebugTests()
		{
		}

		public IEnumerator FailingTest(TestsManager testsManager)
		{
			Debug.Log("Test failure - start : ");
			yield return null;

			testsManager.Assert(false, "testing failure");
			Debug.Log("Test failure - done");
		}

		public IEnumerator SuccessTest(TestsManager testsManager)
		{
			Debug.Log("Test success - start : ");
			yield return null;

			testsManager.Assert(true, "testing success");
			Debug.Log("Test success - done");
		}

		public IEnumerator GlobalTimeoutTest(TestsManager testsManager)
		{
			Debug.Log("Test global Timeout - start : ");

			// Yields every frame and never returns, so this test ends only if its caller stops it.
			while (true)
			{
				yield return null;
			}
		}

		public IEnumerator SimulateNullRef(TestsManager testsManager) {
			Debug.Log("Null ref test - start : ");
			yield return null;

			GameObject test = null;
			test.SetActive (false);
		}
	}
}
