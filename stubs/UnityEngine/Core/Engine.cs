// Stand-in for Unity (UnityEngine): the engine's player loop, life cycle, Instantiate and scene placeholders; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float time; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static readonly List<Behaviour> pending = new List<Behaviour>();
		static readonly List<GameObject> built = new List<GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Assembly stubs = typeof(Object).Assembly;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int PlaceholderDepth = 4;
		static int deferDepth;
		internal static int assetDepth;
		internal static readonly List<Type> prefabHolders = new List<Type>();
		static readonly Dictionary<Type, Type> implementations = new Dictionary<Type, Type>();
		// what the game's scenes and prefabs hold in their arrays and lists ("Class.field" -> its elements: names, or an entry's field values;
		// null: left empty; a prefab asset's name -> the components it carries), given by the host
		internal static IDictionary<string, object[]> serializedArrays = new Dictionary<string, object[]>();
		// a component that a live placeholder takes on at run time: the scene's container injects it (Zenject's contexts listen)
		internal static event Action<Component> PlaceholderComponentAdded;

		internal static void Reset()
		{
			foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); invokes.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear(); pending.Clear(); built.Clear();
			deferDepth = assetDepth = 0;
			prefabHolders.Clear();
			PlaceholderComponentAdded = null;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			go.isAsset = assetDepth > 0;
			go.sceneHandle = SceneManager.current;
			if (deferDepth > 0 && assetDepth == 0) built.Add(go);
		}

		internal static Component NewComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				mb.order = Order(type);
				int i = behaviours.FindLastIndex(b => b.order <= mb.order);
				behaviours.Insert(i + 1, mb);
			}
			return c;
		}
		static int Order(Type t) => t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;

		// Life cycle

		internal static void ComponentAdded(Component c)
		{
			if (c is Behaviour b && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Activate(b);
		}

		static void Activate(Behaviour b)
		{
			if (deferDepth > 0)
			{
				if (!b.queued) { b.queued = true; pending.Add(b); }
				return;
			}
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b._enabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
		}

		static void Disable(Behaviour b)
		{
			if (!b.onEnabled) return;
			b.onEnabled = false;
			Call(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.gameObject == null || b.gameObject.isAsset || !b.gameObject.activeInHierarchy) return;
			if (b._enabled) Activate(b);
			else Disable(b);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.isAsset) return;
			void Walk(GameObject g, bool root)
			{
				if (!root && !g.active) return;
				foreach (var c in g.components.ToArray())
				{
					if (!(c is Behaviour b) || c.destroyed) continue;
					if (now) Activate(b);
					else { Disable(b); if (b is MonoBehaviour mb) StopCoroutines(co => co.owner == mb); }
				}
				foreach (var t in g.transform.children.ToArray()) Walk(t.gameObject, false);
			}
			Walk(go, true);
		}

		internal static void Build(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { if (--deferDepth == 0) Flush(); }
		}

		static void Flush()
		{
			deferDepth++;
			var made = built.ToArray();
			built.Clear();
			foreach (var go in made) if (!go.destroyed) FillObject(go, 0);
			built.Clear();
			deferDepth--;
			var list = pending.OrderBy(b => b is MonoBehaviour mb ? mb.order : 0).ToList();
			pending.Clear();
			foreach (var b in list)
			{
				b.queued = false;
				if (!b.destroyed && b.gameObject.activeInHierarchy) Activate(b);
			}
		}

		// Player loop

		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			SceneManager.ProcessPending();
			for (int pass = 0; pass < 8; pass++)
			{
				var todo = behaviours.FindAll(b => !b.started && b.onEnabled && !b.destroyed);
				if (todo.Count == 0) break;
				foreach (var b in todo)
					if (!b.started && b.onEnabled && !b.destroyed)
					{
						b.started = true;
						if (CallReturn(b, "Start", null) is IEnumerator e) StartCoroutine(b, e);
					}
			}
			// FixedUpdate runs at most once per frame here, and only when time moved on; Unity
			// runs it on a fixed timestep, zero or several times in one frame. With a frame of 0.1
			// s and a fixed step of 0.02 s, Unity makes five calls and this stub makes one.
			if (Time.deltaTime > 0f) Each("FixedUpdate");
			Each("Update");
			RunCoroutines(false);
			foreach (var inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time < inv.time || !invokes.Remove(inv)) continue;
				// When the owner has no method of that name, Call returns false and the invoke is
				// dropped without a message in this stub, whereas Unity logs an error that the
				// method couldn't be called.
				Call(inv.owner, inv.method);
			}
			Each("LateUpdate");
			RunCoroutines(true);
			for (int pass = 0; pass < 8; pass++)
			{
				var due = destroys.FindAll(d => d.time <= Time.time);
				if (due.Count == 0) break;
				destroys.RemoveAll(d => d.time <= Time.time);
				foreach (var d in due) DestroyNow(d.obj);
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		static void Each(string method)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && b.onEnabled && !b.destroyed) Call(b, method);
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (var co in coroutines) if (match(co)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			co.lastStep = Time.frameCount;
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				var cur = e.Current;
				if (cur is IEnumerator sub && !(cur is CustomYieldInstruction)) { co.stack.Push(sub); continue; }
				co.wait = cur;
				if (cur is WaitForSeconds w) co.until = Time.time + w.seconds;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || endOfFrame != (co.wait is WaitForEndOfFrame) || (!endOfFrame && co.lastStep == Time.frameCount)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				bool ready = co.wait switch
				{
					WaitForSeconds _ => Time.time >= co.until,
					CustomYieldInstruction c => !c.keepWaiting,
					Coroutine c => c.done,
					AsyncOperation a => a.isDone,
					_ => true
				};
				if (ready) Step(co);
			}
		}

		// Reflection calls

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(All).FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition);
			return methods[(type, name, args)] = m;
		}

		internal static object CallReturn(object target, string name, object arg)
		{
			var m = (arg != null ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static bool Call(object target, string name, object arg = null)
		{
			if ((arg != null ? Find(target.GetType(), name, 1) : null) == null && Find(target.GetType(), name, 0) == null) return false;
			CallReturn(target, name, arg);
			return true;
		}

		internal static void ForAll(string method, object arg)
		{
			foreach (var b in behaviours.ToArray()) if (b.onEnabled && !b.destroyed) Call(b, method, arg);
		}

		// Destroy

		internal static void Destroy(Object obj, float t)
		{
			if (obj) destroys.Add((obj, t > 0 ? Time.time + t : float.NegativeInfinity));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			switch (obj)
			{
				case GameObject go:
					var all = new List<GameObject>();
					void Collect(GameObject g) { all.Add(g); foreach (var t in g.transform.children) Collect(t.gameObject); }
					Collect(go);
					foreach (var g in all) foreach (var c in g.components.ToArray()) if (c is Behaviour b) Disable(b);
					foreach (var g in all) foreach (var c in g.components.ToArray()) Gone(c);
					go.transform.parent?.children.Remove(go.transform);
					foreach (var g in all) g.destroyed = true;
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted.");
					break;
				case Component c:
					if (c is Behaviour cb) Disable(cb);
					Gone(c);
					c.gameObject.components.Remove(c);
					break;
				default:
					Call(obj, "OnDisable");
					Call(obj, "OnDestroy");
					obj.destroyed = true;
					break;
			}
		}

		static void Gone(Component c)
		{
			if (c is MonoBehaviour mb) { StopCoroutines(co => co.owner == mb); invokes.RemoveAll(i => i.owner == mb); }
			if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
			c.destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else go.sceneHandle = SceneManager.DontDestroyHandle;
		}

		internal static List<Object> FindAll(Type type, bool first)
		{
			var found = new List<Object>();
			foreach (var go in objects)
			{
				if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				else foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
				if (first && found.Count > 0) break;
			}
			return found;
		}

		// Instantiate

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component))
			{
				var o = (Object)memberwiseClone.Invoke(original, null);
				o.id = NewId();
				o.name = original.name + "(Clone)";
				CopyFields(original, o, original.GetType(), new Dictionary<Object, Object>());
				return o;
			}
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(src, map);
			copy.active = false;
			copy.name = src.name + "(Clone)";
			foreach (var kv in map) if (kv.Key is Component c) CopyComponent(c, (Component)kv.Value, map);
			var t = copy.transform;
			if (parent != null) t.SetParent(parent, false);
			if ((parent == null || worldStays) && position == null) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
			if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }
			copy.SetActive(src.active);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform) { active = src.active, tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder };
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src.components) if (!(c is Transform)) map[c] = NewComponent(go, c.GetType());
			foreach (var child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform st)
			{
				var dt = (Transform)dst;
				dt.lp = st.lp; dt.lr = st.lr; dt.ls = st.ls;
			}
			if (src is Behaviour sb) ((Behaviour)dst)._enabled = sb._enabled;
			CopyFields(src, dst, src.GetType(), map);
		}

		static bool IsCore(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(object);

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (var t = type; !IsCore(t); t = t.BaseType)
				foreach (var f in t.GetFields(All))
				{
					if (f.IsStatic || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (t.Assembly == stubs)
					{
						var own = f.GetValue(dst);
						if (own != null && !(own is Object) && !(own is string) && !(own is IList) && !f.FieldType.IsValueType) continue;
					}
					else if (!Serialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: case ValueType _: case Delegate _: case Type _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return arr;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) list.Add(CopyValue(e, map, depth));
					return list;
			}
			if (depth >= 4 || !v.GetType().IsDefined(typeof(SerializableAttribute), false)) return v;
			var copy = memberwiseClone.Invoke(v, null);
			for (var t = v.GetType(); t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (!f.IsStatic && Serialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);

		static bool SerializableType(Type t)
		{
			// In this stub an array of arrays or of lists counts as serializable, and so does a
			// list of lists, though Unity does not serialize a collection whose elements are
			// themselves collections.
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (!t.IsGenericType && !t.IsAbstract && (t.IsValueType || t.IsClass) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
		}

		static int NewId() => new Object().id;

		// Placeholders for what a scene or prefab would hold

		internal static void Fill(GameObject go) => FillObject(go, 0);

		static void FillObject(GameObject go, int depth)
		{
			foreach (var c in go.components.ToArray())
				if (c.GetType().Assembly != stubs) FillFields(c, c.GetType(), go, depth);
		}

		static readonly Dictionary<Type, FieldInfo[]> fillable = new Dictionary<Type, FieldInfo[]>();

		static void FillFields(object target, Type type, GameObject holder, int depth)
		{
			if (!fillable.TryGetValue(type, out var fields))
			{
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t.Assembly != stubs; t = t.BaseType)
					list.AddRange(t.GetFields(All).Where(f => Serialized(f) && !f.GetCustomAttributes().Any(a => a.GetType().Name.StartsWith("Inject"))));
				fillable[type] = fields = list.ToArray();
			}
			bool holderOfPrefabs = prefabHolders.Exists(h => h.IsInstanceOfType(target));
			foreach (var f in fields)
			{
				if (f.GetValue(target) != null) continue;
				bool prefab = holderOfPrefabs || f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 || f.Name.IndexOf("template", StringComparison.OrdinalIgnoreCase) >= 0;
				bool given = serializedArrays.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var names);
				if (given && names == null) continue; // a reference the prefab leaves empty
				var p = given ? Elements(f.FieldType, f.Name, names, holder, depth, prefab) : Placeholder(f.FieldType, f.Name, holder, depth, prefab);
				if (p != null) f.SetValue(target, p);
			}
		}

		static object Placeholder(Type ft, string name, GameObject holder, int depth, bool prefab)
		{
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType) return Activator.CreateInstance(ft);
			if (ft == typeof(string)) return "";
			if (ft == typeof(Collider)) ft = typeof(BoxCollider); // a prefab's collider: a box, of the default size
			if (ft.IsAbstract) return null;
			// plain serializable classes are always there, as Unity serializes them inline (to a depth of 10)
			if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && ft.GetConstructor(Type.EmptyTypes) != null && depth < 10)
			{
				var o = Activator.CreateInstance(ft);
				FillFields(o, ft, holder, depth + 1);
				return o;
			}
			if (depth >= PlaceholderDepth) return null;
			// a scene's reference to one of the scene's own root objects (made by its builder) is that object
			if (!prefab && typeof(MonoBehaviour).IsAssignableFrom(ft) && FindAll(ft, false).Find(o => o is Component s && !s.gameObject.isPlaceholder && s.transform.parent == null) is Object own)
				return own;
			if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
			{
				if (prefab) assetDepth++;
				try
				{
					var child = new GameObject(name, true) { isPlaceholder = true };
					if (!prefab) child.transform.SetParent(holder.transform, false);
					if (ft == typeof(GameObject)) return child;
					if (typeof(Transform).IsAssignableFrom(ft)) return child.transform;
					var c = child.AddComponent(ft);
					FillObject(child, depth + 1);
					return c;
				}
				finally { if (prefab) assetDepth--; }
			}
			if (typeof(Object).IsAssignableFrom(ft))
			{
				var o = typeof(ScriptableObject).IsAssignableFrom(ft) ? ScriptableObject.CreateInstance(ft) : New(ft);
				o.name = name;
				if (ft.Assembly != stubs) FillFields(o, ft, holder, depth + 1);
				return o;
			}
			return null;
		}

		// an array or list holding blank elements with the names given (value types: their default) or entries with the field values given,
		// a transform holding blank children with the names given, or an object, or a component's object, carrying the game's components of the names given
		static object Elements(Type ft, string field, object[] names, GameObject holder, int depth, bool prefab)
		{
			if (!typeof(IList).IsAssignableFrom(ft))
			{
				var made = Placeholder(ft, field, holder, depth, prefab);
				if (((made as Component)?.gameObject ?? made as GameObject) is GameObject go)
					foreach (var n in names) // "in <name>": the group of the holder it sits in; "layer <name>": the layer the object is in; "rotation x,y,z": its local rotation; an object: the component's field values
						if (!(n is string s)) foreach (var p in Newtonsoft.Json.Linq.JObject.Parse(n.ToString()).Properties()) SetField(made, p.Name, p.Value);
						else if (s.StartsWith("in ")) go.transform.SetParent(holder.transform.Find(s.Substring(3)) ?? BlankChild(holder.transform, s.Substring(3)), false);
						else if (made is Transform parent) // "name@x,y,z": a child at that local position
							BlankChild(parent, s.Split('@')[0]).localPosition = s.Contains('@') ? Xyz(s.Split('@')[1]) : Vector3.zero;
						else if (s.StartsWith("layer ")) go.layer = LayerMask.NameToLayer(s.Substring(6));
						else if (s.StartsWith("rotation ")) go.transform.localEulerAngles = Xyz(s.Substring(9));
						else PlaceholderComponent(go, Named(s));
				return made;
			}
			var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
			IList list = ft.IsArray ? Array.CreateInstance(et, names.Length) : (IList)Activator.CreateInstance(ft);
			for (int i = 0; i < names.Length; i++)
			{
				var e = et.IsValueType ? Activator.CreateInstance(et) : Placeholder(et, names[i] as string ?? field, holder, depth, prefab);
				if (!(names[i] is string)) Newtonsoft.Json.JsonConvert.PopulateObject(names[i].ToString(), e);
				if (ft.IsArray) list[i] = e; else list.Add(e);
			}
			return list;
		}

		static Vector3 Xyz(string text)
		{
			var xyz = Array.ConvertAll(text.Split(','), s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}

		static void SetField(object target, string name, Newtonsoft.Json.Linq.JToken value)
		{
			FieldInfo f;
			for (var t = target.GetType(); (f = t.GetField(name, All)) == null; t = t.BaseType) { }
			f.SetValue(target, value.ToObject(f.FieldType));
		}

		// a blank child of a placeholder, as its prefab holds it
		internal static Transform BlankChild(Transform parent, string name)
		{
			var child = new GameObject(name, true) { isPlaceholder = true, isAsset = parent.gameObject.isAsset }.transform;
			child.SetParent(parent, false);
			return child;
		}

		internal static Component PlaceholderComponent(GameObject go, Type type)
		{
			if (go.isPlaceholder && (type.IsInterface || type.IsAbstract)) type = Implementation(type);
			if (!go.isPlaceholder || type == null || !typeof(Component).IsAssignableFrom(type) || typeof(Transform).IsAssignableFrom(type)) return null;
			if (go.isAsset) assetDepth++;
			try
			{
				var c = go.AddComponent(type);
				if (type.Assembly == stubs) return c;
				FillFields(c, type, go, PlaceholderDepth - 1);
				if (!go.isAsset) PlaceholderComponentAdded?.Invoke(c);
				return c;
			}
			finally { if (go.isAsset) assetDepth--; }
		}

		// what a placeholder asked for an interface or abstract type carries: the game's one concrete component of that type
		// that no other concrete component of it derives from; none if the game has several
		static Type Implementation(Type type)
		{
			if (implementations.TryGetValue(type, out var found)) return found;
			var all = GameTypes().Where(t => type.IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters).ToList();
			var leaves = all.FindAll(t => !all.Exists(s => s.IsSubclassOf(t)));
			return implementations[type] = leaves.Count == 1 ? leaves[0] : null;
		}

		// the game's component types, and the one of that name
		static IEnumerable<Type> GameTypes() => AppDomain.CurrentDomain.GetAssemblies()
			.Where(a => a != stubs && !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.FullName == stubs.FullName))
			.SelectMany(a => a.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t));

		internal static Type Named(string name) => GameTypes().First(t => t.Name == name);

		internal static Object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) return (Object)Activator.CreateInstance(t, true);
			var o = (Object)RuntimeHelpers.GetUninitializedObject(t);
			o.id = NewId();
			return o;
		}
	}
}
