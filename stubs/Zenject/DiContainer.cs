// Replacement for Zenject: DiContainer (bindings, resolving, injection, instantiation, life cycle of a context).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
	internal enum Scope { Transient, Single, Cached }

	internal sealed class Binding
	{
		internal Type Concrete;
		internal object Id;
		internal Type WhenInto;
		internal Scope Scope;
		internal bool IsInstance;
		internal Func<Action<object>, object> Create;
		internal object Cached;
		internal bool HasCached;
	}

	public class DiContainer
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, InjectInfo> infos = new Dictionary<Type, InjectInfo>();

		readonly DiContainer parent;
		readonly Dictionary<Type, List<Binding>> bindings = new Dictionary<Type, List<Binding>>();
		readonly Dictionary<Type, object> singles = new Dictionary<Type, object>();
		readonly List<Binding> nonLazy = new List<Binding>();
		readonly List<object> toInject = new List<object>();
		readonly List<KeyValuePair<Type, Delegate>> handlers = new List<KeyValuePair<Type, Delegate>>();
		readonly List<KeyValuePair<SignalBase, Delegate>> hooked = new List<KeyValuePair<SignalBase, Delegate>>();
		readonly List<ITickable> tickables = new List<ITickable>();
		readonly List<IDisposable> disposables = new List<IDisposable>();
		internal Transform DefaultParent;
		GameObject staging;
		internal Func<IEnumerable<GameObject>> Roots;

		internal DiContainer(DiContainer parent)
		{
			this.parent = parent;
		}

		#region Binding

		public ConcreteIdBinder Bind<TContract>()
		{
			return new ConcreteIdBinder(this, AddBinding(typeof(TContract)));
		}

		public ConcreteIdBinder BindInstance<TContract>(TContract instance)
		{
			return new ConcreteIdBinder(this, AddBinding(typeof(TContract))).FromInstance(instance);
		}

		public void DeclareSignal<TSignal>() where TSignal : SignalBase
		{
			AddBinding(typeof(TSignal)).Scope = Scope.Cached;
		}

		public FactoryBinder<TValue> BindFactory<TValue, TFactory>() where TFactory : Factory<TValue>
		{
			return new FactoryBinder<TValue>(this, AddBinding(typeof(TFactory)));
		}

		public MemoryPoolBinder<TValue> BindMemoryPool<TValue, TPool>() where TPool : MemoryPool<TValue>
		{
			return new MemoryPoolBinder<TValue>(this, AddBinding(typeof(TPool)));
		}

		public SignalBinder<TSignal> BindSignal<TSignal>() where TSignal : SignalBase { return new SignalBinder<TSignal>(this); }
		public SignalBinder<TParam1, TSignal> BindSignal<TParam1, TSignal>() where TSignal : SignalBase { return new SignalBinder<TParam1, TSignal>(this); }
		public SignalBinder<TParam1, TParam2, TSignal> BindSignal<TParam1, TParam2, TSignal>() where TSignal : SignalBase { return new SignalBinder<TParam1, TParam2, TSignal>(this); }
		public SignalBinder<TParam1, TParam2, TParam3, TSignal> BindSignal<TParam1, TParam2, TParam3, TSignal>() where TSignal : SignalBase { return new SignalBinder<TParam1, TParam2, TParam3, TSignal>(this); }
		public SignalBinder<TParam1, TParam2, TParam3, TParam4, TSignal> BindSignal<TParam1, TParam2, TParam3, TParam4, TSignal>() where TSignal : SignalBase { return new SignalBinder<TParam1, TParam2, TParam3, TParam4, TSignal>(this); }

		Binding AddBinding(Type contract)
		{
			var binding = new Binding { Concrete = contract };
			binding.Create = early => InstantiateCore(binding.Concrete, null, early);
			List<Binding> list;
			if (!bindings.TryGetValue(contract, out list)) bindings[contract] = list = new List<Binding>();
			list.Add(binding);
			return binding;
		}

		internal void AddNonLazy(Binding binding) { nonLazy.Add(binding); }
		internal void QueueForInject(object instance) { toInject.Add(instance); }
		internal void AddHandler(Type signal, Delegate handler) { handlers.Add(new KeyValuePair<Type, Delegate>(signal, handler)); }

		#endregion

		#region Resolving

		public TContract Resolve<TContract>()
		{
			return (TContract)Resolve(typeof(TContract), null, null);
		}

		internal object Resolve(Type type, object id, Type into)
		{
			if (type == typeof(DiContainer)) return this;
			for (var c = this; c != null; c = c.parent)
			{
				// When several bindings match, the first one in binding order wins here, while
				// Zenject throws for an ambiguous match.
				var binding = c.Matches(type, id, into).FirstOrDefault();
				if (binding != null) return c.Provide(binding);
			}
			var element = ElementType(type);
			if (element != null)
			{
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				for (var c = this; c != null; c = c.parent)
					foreach (var binding in c.Matches(element, id, into).ToList()) list.Add(c.Provide(binding));
				if (!type.IsArray) return list;
				var array = Array.CreateInstance(element, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			// Throws InvalidOperationException here, while Zenject throws its own
			// ZenjectException.
			throw new InvalidOperationException("Zenject: unable to resolve " + type + (id != null ? " with id " + id : "") + (into != null ? " while injecting into " + into : ""));
		}

		static Type ElementType(Type type)
		{
			if (type.IsArray) return type.GetElementType();
			if (!type.IsGenericType) return null;
			var definition = type.GetGenericTypeDefinition();
			return definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>) ? type.GetGenericArguments()[0] : null;
		}

		IEnumerable<Binding> Matches(Type type, object id, Type into)
		{
			List<Binding> list;
			if (!bindings.TryGetValue(type, out list)) return Enumerable.Empty<Binding>();
			return list.Where(b => Equals(b.Id, id) && (b.WhenInto == null || (into != null && b.WhenInto.IsAssignableFrom(into))));
		}

		IEnumerable<T> ResolveLocal<T>()
		{
			return Matches(typeof(T), null, null).ToList().Select(b => (T)Provide(b)).Distinct();
		}

		object Provide(Binding binding)
		{
			if (binding.IsInstance || binding.Scope == Scope.Transient) return binding.Create(o => { });
			if (binding.Scope == Scope.Cached)
			{
				if (!binding.HasCached)
				{
					binding.Cached = binding.Create(o => { binding.Cached = o; binding.HasCached = true; });
					binding.HasCached = true;
				}
				return binding.Cached;
			}
			return Single(binding.Concrete, binding.Create);
		}

		internal object Single(Type concrete, Func<Action<object>, object> create)
		{
			object single;
			if (!singles.TryGetValue(concrete, out single)) singles[concrete] = single = create(o => singles[concrete] = o);
			return single;
		}

		#endregion

		#region Injection and instantiation

		sealed class InjectInfo
		{
			internal ConstructorInfo Constructor;
			internal readonly List<KeyValuePair<MemberInfo, object>> Members = new List<KeyValuePair<MemberInfo, object>>();
			internal readonly List<MethodInfo> Methods = new List<MethodInfo>();
		}

		static InjectInfo Info(Type type)
		{
			InjectInfo info;
			if (infos.TryGetValue(type, out info)) return info;
			info = new InjectInfo();
			var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(c => !c.IsPrivate || c.IsDefined(typeof(InjectAttribute))).ToArray();
			info.Constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
				?? constructors.Where(c => c.IsPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault()
				?? constructors.OrderBy(c => c.GetParameters().Length).FirstOrDefault();
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
			foreach (var t in chain)
			{
				foreach (var member in t.GetFields(Members).Cast<MemberInfo>().Concat(t.GetProperties(Members)))
				{
					var attribute = member.GetCustomAttribute<InjectAttribute>();
					if (attribute != null) info.Members.Add(new KeyValuePair<MemberInfo, object>(member, attribute.Id));
				}
			}
			foreach (var t in chain)
				info.Methods.AddRange(t.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))));
			infos[type] = info;
			return info;
		}

		object ResolveParameter(ParameterInfo parameter, Type into, List<object> extras)
		{
			var extra = extras.FirstOrDefault(e => parameter.ParameterType.IsInstanceOfType(e));
			if (extra != null)
			{
				extras.Remove(extra);
				return extra;
			}
			return Resolve(parameter.ParameterType, null, into);
		}

		void InjectMembers(object instance, List<object> extras)
		{
			var type = instance.GetType();
			var info = Info(type);
			foreach (var pair in info.Members)
			{
				var field = pair.Key as FieldInfo;
				var memberType = field != null ? field.FieldType : ((PropertyInfo)pair.Key).PropertyType;
				var extra = extras.FirstOrDefault(e => memberType.IsInstanceOfType(e));
				if (extra != null) extras.Remove(extra);
				var value = extra ?? Resolve(memberType, pair.Value, type);
				if (field != null) field.SetValue(instance, value);
				else ((PropertyInfo)pair.Key).SetValue(instance, value);
			}
			foreach (var method in info.Methods)
				Call(() => method.Invoke(instance, method.GetParameters().Select(p => ResolveParameter(p, type, extras)).ToArray()));
		}

		static object Call(Func<object> invoke)
		{
			try { return invoke(); }
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		public void Inject(object instance)
		{
			InjectMembers(instance, new List<object>());
		}

		public T Instantiate<T>(IEnumerable<object> extraArgs)
		{
			return (T)InstantiateCore(typeof(T), extraArgs, o => { });
		}

		internal object InstantiateCore(Type type, IEnumerable<object> extraArgs, Action<object> early)
		{
			var extras = extraArgs != null ? extraArgs.ToList() : new List<object>();
			var constructor = Info(type).Constructor;
			var instance = constructor != null
				? Call(() => constructor.Invoke(constructor.GetParameters().Select(p => ResolveParameter(p, type, extras)).ToArray()))
				: Activator.CreateInstance(type);
			early(instance);
			InjectMembers(instance, extras);
			return instance;
		}

		public GameObject InstantiatePrefab(Object prefab)
		{
			return (GameObject)InstantiatePrefabCore(prefab, DefaultParent, null, o => { });
		}

		public GameObject InstantiatePrefab(Object prefab, Transform parentTransform)
		{
			return (GameObject)InstantiatePrefabCore(prefab, parentTransform, null, o => { });
		}

		public T InstantiatePrefabForComponent<T>(Object prefab)
		{
			return (T)InstantiatePrefabCore(prefab, DefaultParent, typeof(T), o => { });
		}

		internal object InstantiatePrefabCore(Object prefab, Transform parentTransform, Type componentType, Action<object> early)
		{
			var source = prefab as GameObject ?? ((Component)prefab).gameObject;
			return Finish(Object.Instantiate(source, Staging(), false), componentType, parentTransform, early);
		}

		internal object NewComponentOnNewGameObject(Type componentType, Transform parentTransform, Action<object> early)
		{
			var gameObject = new GameObject(componentType.Name);
			gameObject.transform.SetParent(Staging(), false);
			gameObject.AddComponent(componentType);
			return Finish(gameObject, componentType, parentTransform, early);
		}

		Transform Staging()
		{
			if (staging == null)
			{
				staging = new GameObject("ZenjectStaging");
				staging.SetActive(false);
				staging.transform.SetParent(DefaultParent, false);
			}
			return staging.transform;
		}

		internal bool Instantiating(Transform transform)
		{
			while (transform != null && transform.gameObject != staging) transform = transform.parent;
			return transform != null;
		}

		object Finish(GameObject gameObject, Type componentType, Transform parentTransform, Action<object> early)
		{
			object result = componentType == null ? gameObject : (object)gameObject.GetComponentInChildren(componentType, true);
			if (result == null) throw new InvalidOperationException("Zenject: no " + componentType + " on " + gameObject.name);
			early(result);
			foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true)) Inject(behaviour);
			gameObject.transform.SetParent(parentTransform, false);
			return result;
		}

		static Component FindComponent(GameObject gameObject, Type type)
		{
			return gameObject.GetComponentsInChildren<Component>(true).FirstOrDefault(type.IsInstanceOfType);
		}

		internal object FindInHierarchy(Type type)
		{
			foreach (var root in Roots())
			{
				var component = FindComponent(root, type);
				if (component != null) return component;
			}
			throw new InvalidOperationException("Zenject: no " + type + " in the hierarchy");
		}

		internal Transform TransformGroup(string name)
		{
			var group = Roots().FirstOrDefault(r => r.name == name);
			if (group != null) return group.transform;
			group = new GameObject(name);
			if (DefaultParent != null) group.transform.SetParent(DefaultParent, false);
			return group.transform;
		}

		#endregion

		#region Life cycle (driven by the contexts)

		internal void FlushInjects()
		{
			var done = new HashSet<object>();
			while (toInject.Count > 0)
			{
				var instance = toInject[0];
				toInject.RemoveAt(0);
				if (!done.Add(instance)) continue;
				try { Inject(instance); }
				catch (Exception e) { Debug.LogError("Zenject: could not inject " + instance + ": " + e); }
			}
		}

		internal void Start()
		{
			foreach (var binding in nonLazy) Provide(binding);
			foreach (var pair in handlers)
			{
				var signal = (SignalBase)Resolve(pair.Key, null, null);
				signal.AddHandler(pair.Value);
				hooked.Add(new KeyValuePair<SignalBase, Delegate>(signal, pair.Value));
			}
		}

		internal void Initialize()
		{
			tickables.AddRange(ResolveLocal<ITickable>());
			disposables.AddRange(ResolveLocal<IDisposable>());
			foreach (var initializable in ResolveLocal<IInitializable>()) initializable.Initialize();
		}

		internal void Tick()
		{
			foreach (var tickable in tickables.ToArray()) tickable.Tick();
		}

		internal void Dispose()
		{
			foreach (var pair in hooked) pair.Key.RemoveHandler(pair.Value);
			hooked.Clear();
			tickables.Clear();
			foreach (var disposable in disposables) disposable.Dispose();
			disposables.Clear();
		}

		#endregion
	}
}
