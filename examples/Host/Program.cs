// The start of BriroTia outside Unity: plays Unity's part (the scenes' objects, the frame loop, a player's taps)
// and the game server's part (reply files for the GameSparks stand-in). Everything else is the game's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BriroTia;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BriroTia.Tests;
using Zenject;

namespace BriroTia.Host
{
	public static class Program
	{
		// dotnet run --project examples/Host [-- SERVER_FOLDER] [test [tests=A,B]]
		public static int Main(string[] args)
		{
			bool test = args.Contains("test");
			// The folder is the first argument that is neither "test" nor a "key=value" pair, so
			// "tests=A,B" is never taken for it.
			string server = args.FirstOrDefault(a => a != "test" && !a.Contains("=")) ?? Path.Combine(AppContext.BaseDirectory, "server");
			// the in-game tests' own replies come first, then the start's
			Start(test ? Path.Combine(AppContext.BaseDirectory, "server-tests") + Path.PathSeparator + server : server, test);
			// A test run never reaches the command loop; its exit code comes from the tests.
			if (test) return RunTests();
			// runs until the Game scene, or until a message shows while loading (so that it can be read)
			for (int frame = 0; frame < 900 && SceneManager.GetActiveScene().name != "Game" && !UnityHost.QuitRequested; frame++)
			{
				UnityHost.Frame();
				if (UnityEngine.Object.FindObjectOfType<SystemMessage>() != null) break;
			}
			// Once in Game, one more second runs before the prompt so the scene's first frames
			// have played.
			if (SceneManager.GetActiveScene().name == "Game") UnityHost.Run(1f);
			Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
			string line;
			// Reads commands until a quit is requested or standard input ends, when ReadLine gives
			// null.
			while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// A failing command is printed and the loop goes on. Methods called through
				// reflection throw their own exceptions wrapped, so the inner message is shown.
				try { Command(line.Trim()); }
				catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
			}
			return 0;
		}

		// The game's in-game tests: the Test scene's TestsManager runs them and reports.
		static int RunTests()
		{
			TestsManager manager = null;
			// No frame limit: this runs until the TestsManager reports done. The manager is looked
			// up each frame until the Test scene has built it.
			while (manager == null || !manager.IsDone)
			{
				UnityHost.Frame();
				manager = manager ?? UnityEngine.Object.FindObjectOfType<TestsManager>();
			}
			// Exit code 1 if any test failed, else 0.
			return manager.CurrentResult.Failed.Count == 0 ? 0 : 1;
		}

		// Registers the scenes, sets up the project context with GlobalInstaller and loads Loading.
		public static void Start(string serverFolder, bool test = false)
		{
			// The value may hold several folders joined by the path separator, with the earlier
			// ones first.
			GameSparksSettings.ReplyFolder = serverFolder;
			// When false, the GameSparks object is not built.
			bool server = !test || TestsManager.TryGetArgsValue("tests", out _); // a full test run's GamesparksAuthTest sets up the server
			UnityHost.PrefabHolder(typeof(GlobalInstaller));
			UnityHost.PrefabHolder(typeof(GlobalResources));
			// The file must sit next to the program; if it is missing, the start throws.
			UnityHost.SerializedArrays(JsonConvert.DeserializeObject<Dictionary<string, object[]>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SerializedArrays.json"))));
			UnityHost.RegisterScene("Loading", () =>
			{
				Context<LoadingSceneInstaller>();
				Object<LoadingMediator>();
				Object<PopupManager>();
				Object<SystemMessageController>();
				Camera();
			});
			UnityHost.RegisterScene("Game", () =>
			{
				Context<GameSceneInstaller>();
				Object<PopupManager>();
				Object<MapView>();
				Object<MothershipPanel>().gameObject.AddComponent<TutorialUITag>().Tag = "MothershipPanel";
				Object<TextureRenderSystem>();
				Object<QuestButtonComponent>();
				var shop = Object<ShopPanel>("shopPanel");
				Child<OfferInfosItem>(shop, "freeCrateOffer");
				Set(Child<OfferInfosItem>(shop, "adsCrateOffer"), "Type", OfferInfosItem.OfferType.Ads);
				Child<VIPItem>(shop, "vipItem");
				Object<HomeToColonyAnimationController>();
				new GameObject("TowerRoot").tag = "TowerRoot";
				Camera();
			});
			UnityHost.RegisterScene("Combat", () =>
			{
				Context<CombatSceneInstaller>();
				Object<PopupManager>();
				Object<BattleMediator>().gameObject.AddComponent<Camera>(); // the UI camera over the battle's screen-space canvas
				Object<HeroesController>();
				Object<UniqueSkillButton>().gameObject.AddComponent<TutorialUITag>().Tag = "SkillButton";
				Object<DefensiveHeroController>();
				Object<CriticalHealthOverlay>();
				new GameObject("TowerRoot").tag = "TowerRoot";
				Camera();
			});
			UnityHost.RegisterScene("SeasonEnd", () =>
			{
				Context<SeasonEndSceneInstaller>();
				Object<PopupManager>();
				Object<SeasonEndFullscreenContent>();
				Camera();
			});
			UnityHost.RegisterScene("Test", () =>
			{
				Context<RagnaTestSceneInstaller>();
				var tests = new GameObject("Tests");
				foreach (var test in new[] { typeof(GamesparksAuthTest), typeof(GetServerEnvironmentTest), typeof(LoadLocalizationTest),
					typeof(GetGameDataTest), typeof(GetServerDataTest), typeof(GetMothershipDataTest), typeof(GetUserDataTest),
					typeof(LoadAssetBundlesTest), typeof(AddBuildingTest), typeof(OpenRewardTest), typeof(DebugTests) })
					tests.AddComponent(test);
				Object<TestsManager>();
			});
			UnityHost.Build(() =>
			{
				Object<GlobalResources>();
				// Kept across scene loads.
				UnityEngine.Object.DontDestroyOnLoad(Object<BadConnectionManager>().gameObject);
				if (server) Object<GameSparksUnity>("GameSparks").settings = GameSparksSettings.Instance;
			});
			// Needs BadConnectionManager.Instance set by the build above and a child named
			// "requestSlowRoot"; without either, this throws.
			BadConnectionManager.Instance.transform.Find("requestSlowRoot").gameObject.SetActive(false); // the scene keeps the slow sign hidden
			UnityHost.Build(() =>
			{
				var context = new GameObject("ProjectContext");
				context.AddComponent<ProjectContext>().Installers.Add(context.AddComponent<GlobalInstaller>());
			});
			if (test && server) UnityHost.Frame(); // the server connects before selected tests start, as it is up after the full run's GamesparksAuthTest
			SceneManager.LoadScene(test ? "Test" : "Loading");
		}

		static void Camera()
		{
			Object<EventSystem>();
			Object<Camera>("Main Camera").tag = "MainCamera";
		}

		/// <summary>
		/// The object takes the type's name unless one is given; Find and press match on that name.
		/// </summary>
		static T Object<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

		// a component the scene holds under another, and a serialized field the scene sets
		static T Child<T>(Component parent, string name) where T : Component { var c = Object<T>(name); c.transform.SetParent(parent.transform, false); return c; }

		/// <summary>
		/// Sets a private instance field by name. A wrong name makes GetField return null and
		/// SetValue throw.
		/// </summary>
		static void Set(Component component, string field, object value) => component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);

		static void Context<T>() where T : MonoInstaller
		{
			var context = new GameObject("SceneContext");
			context.AddComponent<SceneContext>().Installers.Add(context.AddComponent<T>());
		}

		static void Command(string line)
		{
			// Runs of spaces are ignored, and a blank line does nothing.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			switch (words[0])
			{
				// A missing argument throws an index error, which Main prints.
				case "wait": UnityHost.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
				case "screen": foreach (var root in UnityHost.Roots()) Print(root.transform, 0); break;
				case "quit": Application.Quit(); break;
				// Each acting command lets half a second run, so its effects show before the next
				// command.
				case "click": Click(words[1], words.Skip(2).ToArray()); UnityHost.Run(0.5f); break;
				// press takes an object name, not a component, and invokes the button's listeners
				// directly.
				case "press": Console.WriteLine(line); Find<Button>(words[1], true).onClick.Invoke(); UnityHost.Run(0.5f); break;
				case "tap": Tap(new Vector3(Float(words[1]), Float(words[2]), Float(words[3]))); UnityHost.Run(0.5f); break;
				case "drag": Drag(new Vector3(Float(words[1]), Float(words[2]), Float(words[3])), new Vector3(Float(words[4]), Float(words[5]), Float(words[6]))); UnityHost.Run(0.5f); break;
				case "pause": UnityHost.Pause(true); UnityHost.Run(0.5f); break;
				case "resume": UnityHost.Pause(false); UnityHost.Run(0.5f); break;
				case "back": UnityHost.Press(KeyCode.Escape); UnityHost.Run(0.5f); break;
				default: Console.WriteLine("commands: click [<Object>/]<Component>[#n].<Method> [args], press <Object>[#n], tap <x> <y> <z>, drag <x> <y> <z> <x> <y> <z>, pause, resume, back, wait <seconds>, screen, quit"); break;
			}
		}

		/// <summary>
		/// Invariant culture, so "1.5" parses the same in every locale.
		/// </summary>
		static float Float(string value) => float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);

		// The n-th (from 1) active T, on the object of that name where one is given: "Object/T#n" ("Object" alone for press).
		static T Find<T>(string target, bool named = false) where T : Component
		{
			// "Panel/Button#2" gives n 2, name "Panel" and type "Button". "Button" alone gives no
			// name, with n 1. With named, "Close#2" is the object name "Close".
			var hash = target.LastIndexOf('#');
			int n = hash < 0 ? 1 : int.Parse(target.Substring(hash + 1));
			if (hash >= 0) target = target.Substring(0, hash);
			var slash = named ? target.Length : target.LastIndexOf('/');
			string name = slash < 0 ? null : target.Substring(0, slash), type = named ? null : target.Substring(slash + 1);
			// Only active objects, in the order of the roots and then the hierarchy.
			return UnityHost.Roots().SelectMany(r => r.GetComponentsInChildren<T>(false))
				.Where(c => (type == null || c.GetType().Name == type) && (name == null || c.name == name)).Skip(n - 1).FirstOrDefault()
				?? throw new Exception("no active " + string.Join("/", new[] { name, type }.Where(w => w != null)) + (n > 1 ? " #" + n : ""));
		}

		// What a button wired in the scene does: calls a public method on the live component.
		static void Click(string target, string[] args)
		{
			var dot = target.LastIndexOf('.');
			string method = target.Substring(dot + 1);
			var component = Find<MonoBehaviour>(target.Substring(0, dot));
			// The first public instance method with that name and argument count; none found
			// throws.
			var info = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length);
			// Each word is converted to its parameter's type.
			var values = info.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			Console.WriteLine("click " + target + " " + string.Join(" ", args));
			info.Invoke(component, values);
		}

		// A tap on the world at that point: each active camera controller's tap release, as its tap check gives it the ray's hit.
		static void Tap(Vector3 point)
		{
			Console.WriteLine("tap " + point);
			// Every active CameraController gets the point through its private OnTapRelease;
			// renaming that method breaks tap.
			foreach (var camera in UnityHost.Roots().SelectMany(r => r.GetComponentsInChildren<CameraController>(false)))
				typeof(CameraController).GetMethod("OnTapRelease", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(camera, new object[] { point });
		}

		// A finger laid on the world at one point, slid to another over a few frames and lifted, on the screen of the active camera controller's camera.
		public static void Drag(Vector3 from, Vector3 to)
		{
			Console.WriteLine("drag " + from + " " + to);
			// Throws when no active CameraController exists.
			var camera = UnityHost.Roots().SelectMany(r => r.GetComponentsInChildren<CameraController>(false)).First().Camera;
			// Seven frames. Frame 0 begins at from (t clamped from -0.25 to 0). Frames 1 to 5 move
			// with t 0, 0.25, 0.5, 0.75 and 1. Frame 6 ends at to (t 1.25 clamped to 1).
			for (int frame = 0; frame <= 6; frame++)
			{
				UnityHost.Touch(camera.WorldToScreenPoint(Vector3.Lerp(from, to, Mathf.Clamp01((frame - 1) / 4f))), frame == 0 ? TouchPhase.Began : frame == 6 ? TouchPhase.Ended : TouchPhase.Moved);
				UnityHost.Frame();
			}
		}

		static object Convert(string value, Type type)
		{
			// Enums by member name. A Ref<T> is built from its converted inner value. Anything
			// else goes through ChangeType with invariant culture.
			if (type.IsEnum) return Enum.Parse(type, value);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Ref<>))
				return Activator.CreateInstance(type, Convert(value, type.GetGenericArguments()[0]));
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static void Print(Transform transform, int depth)
		{
			// An inactive object is skipped together with all of its children.
			if (!transform.gameObject.activeSelf) return;
			// Any component with a string "text" property is printed, with duplicates removed.
			var texts = transform.GetComponents<Component>()
				.Select(c => c.GetType().GetProperty("text", typeof(string))?.GetValue(c) as string)
				.Where(t => !string.IsNullOrEmpty(t)).Distinct();
			var sprite = transform.GetComponent<Image>()?.sprite; // the icon the code picked
			Console.WriteLine(new string(' ', depth * 2) + transform.name + (sprite != null ? " [" + sprite.name + "]" : "") + string.Concat(texts.Select(t => " \"" + t + "\"")));
			foreach (Transform child in transform) Print(child, depth + 1);
		}
	}
}
