// Stand-in for Unity (UnityEngine): Time, Debug, Application, PlayerPrefs, Random, Input, Screen, SystemInfo, Resources, assets; not the real engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		static float levelLoaded;
		public static float timeSinceLevelLoad { get => time - levelLoaded; internal set => levelLoaded = time - value; }

		/// <summary>
		/// Each call advances the clock by exactly the step the host passes in. deltaTime is not
		/// capped at a maximum as in Unity, and realtimeSinceStartup counts these steps rather than
		/// wall-clock time.
		/// </summary>
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = levelLoaded = 0f; timeScale = 1f; frameCount = 0; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		public static Logger unityLogger { get; } = new Logger();

		static void Write(LogType type, object message, string stack = "")
		{
			if (!unityLogger.logEnabled) return;
			Console.WriteLine("[" + type + "] " + message);
			Application.Raise(message?.ToString() ?? "Null", stack, type);
		}
		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception, exception.StackTrace ?? "");
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		// as in Unity, a failing log handler does not reach the code that logged
		internal static void Raise(string condition, string stack, LogType type)
		{
			try { logMessageReceived?.Invoke(condition, stack, type); }
			catch (Exception e) { Console.WriteLine("[Exception] in a log handler: " + e.Message); }
		}

		static string dataPath_;
		/// <summary>
		/// Unity uses a fixed folder per app whose files last between runs. Here each process gets
		/// a fresh temporary folder, made on first use.
		/// </summary>
		public static string persistentDataPath => dataPath_ ??= Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BriroTia-" + Environment.ProcessId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
		internal static void ResetData()
		{
			if (dataPath_ != null) Directory.Delete(dataPath_, true);
			dataPath_ = null;
			logMessageReceived = null;
			Debug.unityLogger.logEnabled = true;
		}
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string identifier => "com.zendenor.brirotia";
		/// <summary>
		/// This comes from the assembly version, not from the application version set in the
		/// project as in Unity.
		/// </summary>
		public static string version => typeof(Application).Assembly.GetName().Version.ToString(3);
		public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
		public static void Quit()
		{
			if (UnityHost.QuitRequested) return;
			UnityHost.QuitRequested = true;
			Engine.ForAll("OnApplicationQuit", null);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this in-memory dictionary and Save does nothing, so nothing outlives
		/// the process. Unity writes them to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
		public static void Save() { }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static float value => (float)rng.NextDouble();
		/// <summary>
		/// NextDouble stays below 1, so value never reaches 1 and this float Range never returns
		/// max. Unity treats both ends of these as inclusive.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static Vector2 insideUnitCircle { get { var a = Range(0f, 2f * Mathf.PI); var r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); } }
		static Vector3 onUnitSphere { get { var z = Range(-1f, 1f); var a = Range(0f, 2f * Mathf.PI); var r = Mathf.Sqrt(1f - z * z); return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z); } }
		public static Vector3 insideUnitSphere => onUnitSphere * Mathf.Pow(value, 1f / 3f);
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, LeftControl = 306, RightControl = 305, LeftShift = 304, RightShift = 303, Mouse0 = 323, Mouse1 = 324 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static Touch? finger; // the one finger the host lays on the screen; the mouse's left button follows it, as on a device
		public static Vector3 mousePosition => finger?.position ?? Vector2.zero;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button) || button == 0 && finger != null && finger.Value.phase != TouchPhase.Ended;
		public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button) || button == 0 && finger?.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button) || button == 0 && finger?.phase == TouchPhase.Ended;
		public static Touch[] touches => finger != null ? new[] { finger.Value } : new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}


	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => BitConverter.ToString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).Replace("-", "").ToLowerInvariant();
		public static string deviceName => Environment.MachineName;
		public static string deviceModel => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Parsing goes through Newtonsoft.Json, which also fills public properties and
		/// dictionaries but not private [SerializeField] fields. Unity's JsonUtility fills
		/// serializable fields only.
		/// </summary>
		public static T FromJson<T>(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
	}

	[Serializable]
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			// An unknown name is added here as a new layer, up to 32, and its index is returned.
			// Unity returns -1 for a layer name not defined in the project.
			if (!names.Contains(layerName) && names.Count < 32) names.Add(layerName);
			return names.IndexOf(layerName);
		}
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) { var l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	[Serializable]
	public struct Hash128 : IEquatable<Hash128>
	{
		readonly string hex;
		Hash128(string hex) { this.hex = hex; }
		public static Hash128 Parse(string hashString) => new Hash128((hashString ?? "").ToLowerInvariant().PadRight(32, '0').Substring(0, 32));
		public override string ToString() => hex ?? new string('0', 32);
		public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
		public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
		public bool Equals(Hash128 o) => ToString() == o.ToString();
		public override bool Equals(object o) => o is Hash128 h && Equals(h);
		public override int GetHashCode() => ToString().GetHashCode();
	}

	public static class Caching
	{
		internal static readonly HashSet<string> cached = new HashSet<string>();
		public static bool IsVersionCached(string url, Hash128 hash) => cached.Contains(url + "#" + hash);
		public static bool ClearCache() { cached.Clear(); return true; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				var a = keys[i - 1]; var b = keys[i];
				if (time > b.time) continue;
				float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}


	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
	}


	public sealed class Sprite : Object
	{
		internal Sprite() { }
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Every name yields a new Shader here. Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; }
		internal Material() : this(Shader.Find("Standard")) { }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetFloat(string name, float value) => props[name] = value;
		public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public void SetInt(string name, int value) => props[name] = (float)value;
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetColor(string name, Color value) => props[name] = value;
		public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		internal static void Reset() => loaded.Clear();

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path) => Load(path, typeof(GameObject));
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Any path yields an asset here: a placeholder made and cached on first request, or
			// again after the cached one was destroyed. Unity returns null for a path with no
			// asset.
			if (!loaded.TryGetValue((path, systemTypeInstance), out var asset) || !asset)
				loaded[(path, systemTypeInstance)] = asset = Placeholder(Path.GetFileName(path), systemTypeInstance);
			return asset;
		}
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var kv in new List<KeyValuePair<(string, Type), Object>>(loaded)) if (kv.Value == assetToUnload) loaded.Remove(kv.Key);
		}
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }

		internal static Object Placeholder(string name, Type type)
		{
			if (type == typeof(Object)) type = typeof(GameObject);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Engine.assetDepth++;
				try
				{
					var go = new GameObject(name, true);
					if (Engine.serializedArrays.TryGetValue(name, out var carried)) foreach (var t in carried) go.AddComponent(Engine.Named((string)t)); // the components the prefab carries
					var c = type == typeof(GameObject) ? null : go.GetComponent(type) ?? go.AddComponent(type);
					Engine.Fill(go);
					go.isPlaceholder = true;
					return c != null ? (Object)c : go;
				}
				finally { Engine.assetDepth--; }
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
			var o = Engine.New(type);
			o.name = name;
			return o;
		}
	}

	public class AssetBundle : Object
	{
		internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();
		readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
		internal AssetBundle(string name) { this.name = name; loaded.Add(this); }
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle(Path.GetFileName(path)) : null;
		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public Object LoadAsset(string name) => LoadAsset(name, typeof(GameObject));
		public Object LoadAsset(string name, Type type)
		{
			// As with Resources.Load, a name not in the bundle still yields a placeholder here,
			// where Unity returns null.
			if (!assets.TryGetValue((name, type), out var a) || !a) assets[(name, type)] = a = Resources.Placeholder(Path.GetFileNameWithoutExtension(name), type);
			return a;
		}
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (var a in assets.Values) Engine.DestroyNow(a);
			assets.Clear();
			loaded.Remove(this);
			destroyed = true;
		}
	}

	// A bundle's manifest: the stand-in's bundles are blank placeholders, so their manifest lists no bundle.
	public class AssetBundleManifest : Object
	{
		public string[] GetAllAssetBundles() => new string[0];
		public Hash128 GetAssetBundleHash(string assetBundleName) => default;
	}
}
