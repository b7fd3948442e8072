/*
 * Finds test coroutines on components in its own scene and runs them one at a time inside Start,
 * recording each as passed or failed in CurrentResult. A test fails through Assert, an exception,
 * or the global timeout. Nested IEnumerators it yields are stepped here on a stack, and other
 * yielded values go to Unity. IsDone turns true after the last test, and then a summary is logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BriroTia.Tests
{
	/// <summary>
	/// Failures holds one "test: message" line for each failed assertion, so a single test can add
	/// several.
	/// </summary>
	public class TestsResult
	{
		public string Version;
		public string Server;
		public List<string> Passed = new List<string>();
		public List<string> Failed = new List<string>();
		public List<string> Failures = new List<string>();
	}

	// Runs every [RagnaTest] coroutine of the scene's components one after the other. The argument tests=A,B
	// (class or method names) runs only those, their unmarked test methods included (e.g. tests=DebugTests).
	public class TestsManager : MonoBehaviour
	{
		[SerializeField]
		private float globalTimeout = 30f;

		private string currentTest;
		private bool currentFailed;

		public TestsResult CurrentResult { get; private set; } = new TestsResult();

		public bool IsDone { get; private set; }

		/// <summary>
		/// The leading dashes are stripped, so -tests=A,B and --tests=A,B both match. The first
		/// matching argument wins, and its value is everything after "=".
		/// </summary>
		public static bool TryGetArgsValue(string name, out string value)
		{
			foreach (string arg in Environment.GetCommandLineArgs())
			{
				string option = arg.TrimStart('-');
				if (option.StartsWith(name + "=", StringComparison.Ordinal))
				{
					value = option.Substring(name.Length + 1);
					return true;
				}
			}
			value = null;
			return false;
		}

		/// <summary>
		/// Assert does not stop the test by itself; the runner checks currentFailed before
		/// advancing the test again.
		/// </summary>
		public void Assert(bool condition, string message)
		{
			if (condition)
			{
				return;
			}
			currentFailed = true;
			CurrentResult.Failures.Add(currentTest + ": " + message);
			Debug.LogError("Test " + currentTest + " failed: " + message);
		}

		private IEnumerator Start()
		{
			string[] names = TryGetArgsValue("tests", out string list) ? list.Split(',') : null;
			var tests = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
			foreach (MonoBehaviour component in FindObjectsOfType<MonoBehaviour>())
			{
				if (component.gameObject.scene != gameObject.scene)
				{
					continue;
				}
				foreach (MethodInfo method in component.GetType().GetMethods())
				{
					// GetMethods lists public methods only, so private test methods are never
					// found. A listed class name is compared with the method's declaring type,
					// which for inherited methods is the base class.
					bool selected = names == null ? method.IsDefined(typeof(RagnaTestAttribute), true) : names.Contains(method.DeclaringType.Name) || names.Contains(method.Name);
					ParameterInfo[] parameters = method.GetParameters();
					// A method qualifies only if it returns IEnumerator and takes exactly one
					// TestsManager parameter; anything else is skipped silently.
					if (selected && method.ReturnType == typeof(IEnumerator) && parameters.Length == 1 && parameters[0].ParameterType == typeof(TestsManager))
					{
						tests.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(component, method));
					}
				}
			}

			foreach (KeyValuePair<MonoBehaviour, MethodInfo> test in tests)
			{
				currentTest = test.Key.GetType().Name + "." + test.Value.Name;
				currentFailed = false;
				Debug.Log("Test " + currentTest + " - start");
				// The timeout uses scaled game time; with 30s, a test started at time 12 fails
				// once Time.time passes 42.
				float end = Time.time + globalTimeout;
				var stack = new Stack<IEnumerator>();
				stack.Push((IEnumerator)test.Value.Invoke(test.Key, new object[] { this }));
				while (stack.Count > 0 && !currentFailed)
				{
					if (Time.time > end)
					{
						Assert(false, "global timeout (" + globalTimeout + "s)");
						break;
					}
					object current;
					try
					{
						// MoveNext runs inside the try so an exception fails the test instead of
						// ending Start. C# forbids yield return inside a try with a catch, so the
						// yield happens below it.
						if (!stack.Peek().MoveNext())
						{
							stack.Pop();
							continue;
						}
						current = stack.Peek().Current;
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						Assert(false, e.GetType().Name + ": " + e.Message);
						break;
					}
					// CustomYieldInstruction also implements IEnumerator but is left for Unity to
					// run, so waits such as WaitUntil keep working.
					if (current is IEnumerator nested && !(current is CustomYieldInstruction))
					{
						stack.Push(nested);
					}
					else
					{
						yield return current;
					}
				}
				(currentFailed ? CurrentResult.Failed : CurrentResult.Passed).Add(currentTest);
				Debug.Log("Test " + currentTest + (currentFailed ? " - FAILED" : " - passed"));
			}

			IsDone = true;
			Debug.Log("Tests done (version " + CurrentResult.Version + ", server " + CurrentResult.Server + "): "
				+ CurrentResult.Passed.Count + " passed, " + CurrentResult.Failed.Count + " failed"
				+ string.Concat(CurrentResult.Failures.Select(f => "\n  " + f)));
		}
	}
}
