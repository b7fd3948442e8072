// Stand-in for Unity (UnityEngine.SceneManagement): scenes built by the host's registered builders; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		Action<AsyncOperation> completed_;
		internal int doneAfterFrame = int.MaxValue; // done once that frame has passed
		public bool isDone => done || Time.frameCount > doneAfterFrame;
		public event Action<AsyncOperation> completed
		{
			add { completed_ += value; if (done) value(this); }
			remove => completed_ -= value;
		}
		internal void Complete() { done = true; completed_?.Invoke(this); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene : IEquatable<Scene>
	{
		readonly int m_Handle;
		internal Scene(int handle) { m_Handle = handle; }
		public int handle => m_Handle;
		public string name => SceneManager.names.TryGetValue(m_Handle, out var n) ? n : null;
		public bool isLoaded => SceneManager.names.ContainsKey(m_Handle);
		public GameObject[] GetRootGameObjects()
		{
			var h = m_Handle;
			// For a scene that is not loaded, this stub returns whichever objects still carry the
			// handle, often none, while Unity throws an ArgumentException.
			return Engine.objects.FindAll(go => !go.destroyed && !go.isAsset && go.transform.parent == null && go.sceneHandle == h).ToArray();
		}
		public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
		public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
		public bool Equals(Scene o) => m_Handle == o.m_Handle;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => m_Handle;
	}

	public static class SceneManager
	{
		internal const int DontDestroyHandle = -1;
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> queue = new List<(string, LoadSceneMode, AsyncOperation)>();
		static int active, building, nextHandle;
		internal static int current => building != 0 ? building : active;

		/// <summary>
		/// This stub declares and raises only sceneLoaded. Unity's SceneManager also raises
		/// sceneUnloaded and activeSceneChanged.
		/// </summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => new Scene(active);

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => queue.Add((sceneName, mode, null));
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			queue.Add((sceneName, mode, op));
			return op;
		}

		internal static void Reset()
		{
			builders.Clear(); names.Clear(); queue.Clear();
			sceneLoaded = null;
			names[DontDestroyHandle] = "DontDestroyOnLoad";
			active = nextHandle = 1;
			names[active] = "";
			building = 0;
		}

		static SceneManager() => Reset();

		internal static void ProcessPending()
		{
			foreach (var item in queue.ToArray())
			{
				queue.Remove(item);
				Load(item.name, item.mode);
				item.op?.Complete();
			}
		}

		static void Unload(Scene s)
		{
			foreach (var go in s.GetRootGameObjects()) Engine.DestroyNow(go);
			names.Remove(s.handle);
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (!builders.TryGetValue(name, out var build) && !AssetBundle.loaded.Exists(b => b))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			if (mode == LoadSceneMode.Single)
				foreach (var h in new List<int>(names.Keys))
					if (h != DontDestroyHandle) Unload(new Scene(h));
			var scene = new Scene(++nextHandle);
			names[scene.handle] = name;
			if (mode == LoadSceneMode.Single) active = scene.handle;
			building = scene.handle;
			try { Engine.Build(() => build?.Invoke()); }
			finally { building = 0; }
			Time.timeSinceLevelLoad = 0f;
			sceneLoaded?.Invoke(scene, mode);
		}
	}
}
