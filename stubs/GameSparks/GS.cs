// Stand-in for the GameSparks SDK (GS, requests, GameSparksUnity, GameSparksSettings): the server is not rebuilt;
// each request is answered with the reply file <ServiceId>.json (or <RequestType>.json) from GameSparksSettings.ReplyFolder,
// after its "delay" seconds if it gives one.
using System;
using System.Collections.Generic;
using System.IO;
using GameSparks.Api.Messages;
using UnityEngine;

namespace GameSparks.Core
{
	public class GS
	{
		class Pending { public GSRequestData request; public bool durable; public float timeout, waited; public int frame; public Action<GSData> answer; }

		static readonly List<Pending> pending = new List<Pending>();
		static int requestCount, updatedFrame = -1;
		static bool initialised;

		public static bool Available { get; private set; }
		public static bool Authenticated { get; private set; }
		public static Action<bool> GameSparksAvailable;
		public static Action<string> GameSparksAuthenticated;

		static bool reconnecting;

		public static void Disconnect() => SetAvailable(reconnecting = false);
		// like the real SDK, the connection comes back on a later frame
		public static void Reconnect() => reconnecting = true;

		public static void Reset()
		{
			pending.Clear();
			initialised = reconnecting = Authenticated = false;
			Available = false;
		}

		internal static void Initialise()
		{
			initialised = true;
			Reconnect();
		}

		static void SetAvailable(bool available)
		{
			if (Available == available) return;
			Available = available;
			GameSparksAvailable?.Invoke(available);
		}

		internal static void Send(GSRequestData request, bool durable, int timeoutSeconds, Action<GSData> answer)
		{
			// what the server receives: the service id (or request type) and its data, one line
			Debug.Log("[request] " + (request.GetString("ServiceId") ?? request.GetString("@class").TrimStart('.')) + " " + request.JSON);
			request["requestId"] = DateTime.UtcNow.Ticks + "_" + ++requestCount;
			pending.Add(new Pending { request = request, durable = durable, timeout = timeoutSeconds, frame = Time.frameCount, answer = answer });
		}

		internal static void Update()
		{
			if (updatedFrame == Time.frameCount) return;
			updatedFrame = Time.frameCount;
			if (reconnecting)
			{
				reconnecting = false;
				SetAvailable(initialised && Directory.Exists((GameSparksSettings.ReplyFolder ?? "").Split(Path.PathSeparator)[0]));
			}
			foreach (var p in pending.ToArray())
			{
				var reply = Available && Time.frameCount > p.frame ? ReadReply(p.request) : null;
				if (p.waited < reply?.GetInt("delay")) reply = null; // a reply file may hold its answer back "delay" seconds
				if (reply == null)
				{
					// Durable requests live only in this in-memory list and stop their timeout
					// clock while unavailable; the GameSparks SDK stores durable requests so they
					// are still sent after a restart.
					if (!p.durable || Available) p.waited += Time.unscaledDeltaTime;
					if (p.waited < p.timeout) continue;
					reply = new GSData { ["error"] = new GSData { ["error"] = "timeout" } };
				}
				pending.Remove(p);
				reply["@class"] = p.request.GetString("@class").Replace("Request", "Response");
				reply["requestId"] = p.request["requestId"];
				if (reply.TryGetValue("messages", out var messages) && reply.Remove("messages"))
					foreach (var m in (List<object>)messages) ScriptMessage.Listener?.Invoke(new ScriptMessage((GSData)m));
				if (!reply.ContainsKey("error") && reply.GetString("authToken") != null)
				{
					Authenticated = true;
					GameSparksAuthenticated?.Invoke(reply.GetString("userId"));
				}
				p.answer(reply);
			}
		}

		static GSData ReadReply(GSRequestData request)
		{
			// the first of the reply folders (a path list) that holds a reply for this request answers it
			foreach (var folder in GameSparksSettings.ReplyFolder.Split(Path.PathSeparator))
			{
				var path = Path.Combine(folder, (request.GetString("ServiceId") ?? request.GetString("@class").TrimStart('.')) + ".json");
				if (File.Exists(path)) return GSData.Parse(File.ReadAllText(path));
			}
			return null;
		}
	}

	public class GSTypedRequest<TRequest, TResponse> where TRequest : GSTypedRequest<TRequest, TResponse> where TResponse : GSTypedResponse
	{
		protected readonly GSRequestData request = new GSRequestData();
		readonly Func<GSData, TResponse> respond;
		bool durable;

		protected GSTypedRequest(string requestClass, Func<GSData, TResponse> respond)
		{
			request.AddString("@class", requestClass);
			this.respond = respond;
		}

		public TRequest SetDurable(bool durable)
		{
			this.durable = durable;
			return (TRequest)this;
		}

		public void Send(Action<TResponse> callback, int timeoutSeconds) =>
			GS.Send(request, durable, timeoutSeconds, reply => callback?.Invoke(respond(reply)));
	}
}

public class GameSparksSettings : ScriptableObject
{
	static GameSparksSettings instance;
	public static GameSparksSettings Instance => instance ??= CreateInstance<GameSparksSettings>();

	/// <summary>
	/// The key, secret and preview flag are only stored here; the GameSparks SDK uses them to reach
	/// its servers.
	/// </summary>
	public static string ApiKey { get; set; }
	public static string ApiSecret { get; set; }
	public static bool PreviewBuild { get; set; }
	public static string ReplyFolder { get; set; } = Environment.GetEnvironmentVariable("GAMESPARKS_REPLY_FOLDER");
}

public class GameSparksUnity : MonoBehaviour
{
	public GameSparksSettings settings;

	void Awake() => DontDestroyOnLoad(gameObject);
	void Start() => GameSparks.Core.GS.Initialise();
	void Update() => GameSparks.Core.GS.Update();
}
