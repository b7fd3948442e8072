// Stand-in for Unity (UnityEngine): the one host-facing class (not a Unity API) that plays the player's part for a console host or a test.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityHost
	{
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;

		public static void Build(Action build) => Engine.Build(build);

		public static void PrefabHolder(Type type) => Engine.prefabHolders.Add(type);

		public static void SerializedArrays(IDictionary<string, object[]> arrays) => Engine.serializedArrays = arrays;

		public static void Frame(float deltaTime = 1f / 30f)
		{
			Engine.Frame(deltaTime);
			Input.up.Clear();
			Input.up.UnionWith(Input.down);
			Input.held.ExceptWith(Input.down);
			Input.down.Clear();
			if (Input.finger?.phase == TouchPhase.Ended) Input.finger = null;
		}

		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4); n > 0 && !QuitRequested; n--) Frame(deltaTime);
		}

		public static GameObject[] Roots() => Engine.objects.FindAll(go => !go.destroyed && !go.isAsset && go.transform.parent == null && (go.hideFlags & HideFlags.HideInHierarchy) == 0).ToArray();

		public static void Pause(bool paused)
		{
			if (paused) Engine.ForAll("OnApplicationFocus", false);
			Engine.ForAll("OnApplicationPause", paused);
			if (!paused) Engine.ForAll("OnApplicationFocus", true);
		}

		public static void Press(KeyCode key)
		{
			Input.down.Add(key);
			Input.held.Add(key);
		}

		// the finger on the screen for the next frame: laid (Began), slid (Moved) or lifted (Ended, gone after that frame)
		public static void Touch(Vector2 position, TouchPhase phase)
		{
			var last = Input.finger?.position ?? position;
			Input.finger = new Touch { position = position, deltaPosition = position - last, phase = phase };
		}

		public static void Reset()
		{
			Engine.Reset();
			SceneManager.Reset();
			Resources.Reset();
			Time.Reset();
			PlayerPrefs.DeleteAll();
			Application.ResetData();
			AssetBundle.loaded.Clear();
			Caching.ClearCache();
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.finger = null;
			QuitRequested = false;
		}
	}
}
