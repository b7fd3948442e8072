// Stand-in for Unity (UnityEngine): GameObject with its components, active state and scene; not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal int sceneHandle;
		internal bool isAsset;
		// a blank placeholder for what a scene or prefab would hold: it carries whatever component its users ask of it
		internal bool isPlaceholder;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)))
		{
			foreach (var t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Engine.Register(this);
			_transform = rect ? new RectTransform() : new Transform();
			_transform.gameObject = this;
			this.components.Add(_transform);
		}

		public Transform transform => _transform;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This stub takes any string as a tag, and CompareTag below just compares strings. Unity
		/// rejects a tag that is not defined in the project, both when setting it and when
		/// comparing.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, while Unity only accepts layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public Scene scene => new Scene(_transform.root.gameObject.sceneHandle);
		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(_transform is RectTransform)) _transform = _transform.ToRect();
				return _transform;
			}
			var c = Engine.NewComponent(this, type);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		/// <summary>
		/// When no attached component matches, this stub returns whatever
		/// Engine.PlaceholderComponent gives, where Unity returns null.
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return Engine.PlaceholderComponent(this, type);
		}
		public T[] GetComponents<T>() => Collect<T>(false, false, true);
		public Component[] GetComponents(Type type) => Collect<Component>(false, false, true, type);
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { var a = Collect<T>(true, false, includeInactive); return a.Length > 0 ? a[0] : (T)(object)Engine.PlaceholderComponent(this, typeof(T)); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { var a = Collect<Component>(true, false, includeInactive, type); return a.Length > 0 ? a[0] : Engine.PlaceholderComponent(this, type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var a = Collect<T>(true, false, includeInactive);
			return a.Length == 0 && (typeof(T).IsInterface || typeof(T).IsAbstract) && Engine.PlaceholderComponent(this, typeof(T)) is T c ? new[] { c } : a;
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(Collect<T>(true, false, includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Collect<Component>(true, false, includeInactive, type);
		public T GetComponentInParent<T>() { var a = Collect<T>(false, true, false); return a.Length > 0 ? a[0] : (T)(object)Engine.PlaceholderComponent(this, typeof(T)); }
		public Component GetComponentInParent(Type type) { var a = Collect<Component>(false, true, false, type); return a.Length > 0 ? a[0] : Engine.PlaceholderComponent(this, type); }

		internal T[] Collect<T>(bool children, bool parents, bool includeInactive, Type type = null)
		{
			type ??= typeof(T);
			var list = new List<T>();
			void Add(GameObject go)
			{
				if (!includeInactive && !go.activeInHierarchy) return;
				foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add((T)(object)c);
			}
			void Down(GameObject go) { Add(go); if (children) foreach (var t in go._transform.children.ToArray()) Down(t.gameObject); }
			if (parents) for (var t = _transform; t != null; t = t.parent) Add(t.gameObject);
			else Down(this);
			return list.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && Engine.Call(mb, methodName, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			var parts = name.TrimStart('/').Split('/');
			bool rooted = name.StartsWith("/");
			bool Match(Transform t, int i) => t != null && t.name == parts[i] && (i == 0 ? !rooted || t.parent == null : Match(t.parent, i - 1));
			return Engine.objects.Find(go => go.activeInHierarchy && !go.isAsset && Match(go._transform, parts.Length - 1));
		}
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(go => go.activeInHierarchy && !go.isAsset && go.tag == tag);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
