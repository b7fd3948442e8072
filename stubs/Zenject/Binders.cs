// Replacement for Zenject: the bind chains (Bind, BindFactory, BindMemoryPool, BindSignal and their From/As/With calls).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
	public class ConcreteIdBinder
	{
		readonly DiContainer container;
		readonly Binding binding;

		internal ConcreteIdBinder(DiContainer container, Binding binding)
		{
			this.container = container;
			this.binding = binding;
		}

		public ConcreteIdBinder WithId(object id) { binding.Id = id; return this; }
		public ConcreteIdBinder To<TConcrete>() { binding.Concrete = typeof(TConcrete); return this; }
		/// <summary>
		/// FromNew has an empty body in this stub and leaves the binding's Create as it was, unlike
		/// Zenject, where FromNew selects building a new instance of the concrete type.
		/// </summary>
		public ConcreteIdBinder FromNew() { return this; }
		public ConcreteIdBinder AsSingle() { binding.Scope = Scope.Single; return this; }
		public ConcreteIdBinder AsTransient() { binding.Scope = Scope.Transient; return this; }
		public ConcreteIdBinder NonLazy() { container.AddNonLazy(binding); return this; }
		public ConcreteIdBinder WhenInjectedInto<T>() { binding.WhenInto = typeof(T); return this; }

		public ConcreteIdBinder FromInstance(object instance)
		{
			binding.IsInstance = true;
			binding.Create = early => instance;
			if (instance != null && !(instance is string)) container.QueueForInject(instance);
			return this;
		}

		public ConcreteIdBinder FromComponentInHierarchy()
		{
			binding.Create = early => container.FindInHierarchy(binding.Concrete);
			return this;
		}

		public ConcreteIdBinder FromComponentInNewPrefab(Object prefab)
		{
			binding.Create = early => container.InstantiatePrefabCore(prefab, container.DefaultParent, binding.Concrete, early);
			return this;
		}

		public ConcreteIdBinder FromNewComponentOnNewGameObject()
		{
			binding.Create = early => container.NewComponentOnNewGameObject(binding.Concrete, container.DefaultParent, early);
			return this;
		}
	}

	public class FactoryBinder<TValue>
	{
		readonly DiContainer container;
		readonly Binding binding;

		internal FactoryBinder(DiContainer container, Binding binding)
		{
			this.container = container;
			this.binding = binding;
			binding.Scope = Scope.Cached;
		}

		public FactoryBinder<TValue> FromComponentInNewPrefab(Object prefab)
		{
			binding.Create = early =>
			{
				var factory = (Factory<TValue>)container.InstantiateCore(binding.Concrete, null, early);
				factory.creator = () => (TValue)container.InstantiatePrefabCore(prefab, container.DefaultParent, typeof(TValue), o => { });
				return factory;
			};
			return this;
		}
	}

	public class MemoryPoolBinder<TValue>
	{
		readonly DiContainer container;
		readonly Binding binding;
		readonly MemoryPoolSettings settings = new MemoryPoolSettings();
		string group;

		internal MemoryPoolBinder(DiContainer container, Binding binding)
		{
			this.container = container;
			this.binding = binding;
			binding.Scope = Scope.Cached;
		}

		public MemoryPoolBinder<TValue> WithInitialSize(int size) { settings.InitialSize = size; return this; }
		public MemoryPoolBinder<TValue> UnderTransformGroup(string name) { group = name; return this; }
		public MemoryPoolBinder<TValue> NonLazy() { container.AddNonLazy(binding); return this; }

		public MemoryPoolBinder<TValue> FromComponentInNewPrefab(Object prefab)
		{
			binding.Create = early =>
			{
				var parent = group != null ? container.TransformGroup(group) : container.DefaultParent;
				var factory = new Factory<TValue> { creator = () => (TValue)container.InstantiatePrefabCore(prefab, parent, typeof(TValue), o => { }) };
				return container.InstantiateCore(binding.Concrete, new object[] { settings, factory }, early);
			};
			return this;
		}
	}

	public class SignalHandlerBinder
	{
		readonly DiContainer container;
		readonly Type handlerType;
		Func<object> source;
		bool found;

		internal SignalHandlerBinder(DiContainer container, Type handlerType)
		{
			this.container = container;
			this.handlerType = handlerType;
			FromNew();
		}

		internal object Handler() { return source(); }

		public SignalHandlerBinder FromNew() { source = () => container.InstantiateCore(handlerType, null, o => { }); return this; }
		public SignalHandlerBinder FromInstance(object instance) { found = true; source = () => instance; return this; }
		public SignalHandlerBinder FromComponentInHierarchy() { found = true; source = () => container.FindInHierarchy(handlerType); return this; }

		public SignalHandlerBinder AsSingle()
		{
			if (!found) source = () => container.Single(handlerType, early => container.InstantiateCore(handlerType, null, early));
			return this;
		}
	}

	public class SignalBinder<TSignal>
	{
		readonly DiContainer container;
		internal SignalBinder(DiContainer container) { this.container = container; }

		public SignalHandlerBinder To<THandler>(Func<THandler, Action> method)
		{
			var binder = new SignalHandlerBinder(container, typeof(THandler));
			container.AddHandler(typeof(TSignal), (Action)(() => method((THandler)binder.Handler())()));
			return binder;
		}

		public SignalHandlerBinder To<THandler>(Action<THandler> method)
		{
			var binder = new SignalHandlerBinder(container, typeof(THandler));
			container.AddHandler(typeof(TSignal), (Action)(() => method((THandler)binder.Handler())));
			return binder;
		}
	}

	public class SignalBinder<TParam1, TSignal>
	{
		readonly DiContainer container;
		internal SignalBinder(DiContainer container) { this.container = container; }

		public SignalHandlerBinder To<THandler>(Func<THandler, Action<TParam1>> method)
		{
			var binder = new SignalHandlerBinder(container, typeof(THandler));
			container.AddHandler(typeof(TSignal), (Action<TParam1>)((p1) => method((THandler)binder.Handler())(p1)));
			return binder;
		}
	}

	public class SignalBinder<TParam1, TParam2, TSignal>
	{
		readonly DiContainer container;
		internal SignalBinder(DiContainer container) { this.container = container; }

		public SignalHandlerBinder To<THandler>(Func<THandler, Action<TParam1, TParam2>> method)
		{
			var binder = new SignalHandlerBinder(container, typeof(THandler));
			container.AddHandler(typeof(TSignal), (Action<TParam1, TParam2>)((p1, p2) => method((THandler)binder.Handler())(p1, p2)));
			return binder;
		}
	}

	public class SignalBinder<TParam1, TParam2, TParam3, TSignal>
	{
		readonly DiContainer container;
		internal SignalBinder(DiContainer container) { this.container = container; }

		public SignalHandlerBinder To<THandler>(Func<THandler, Action<TParam1, TParam2, TParam3>> method)
		{
			var binder = new SignalHandlerBinder(container, typeof(THandler));
			container.AddHandler(typeof(TSignal), (Action<TParam1, TParam2, TParam3>)((p1, p2, p3) => method((THandler)binder.Handler())(p1, p2, p3)));
			return binder;
		}
	}

	public class SignalBinder<TParam1, TParam2, TParam3, TParam4, TSignal>
	{
		readonly DiContainer container;
		internal SignalBinder(DiContainer container) { this.container = container; }

		public SignalHandlerBinder To<THandler>(Func<THandler, Action<TParam1, TParam2, TParam3, TParam4>> method)
		{
			var binder = new SignalHandlerBinder(container, typeof(THandler));
			container.AddHandler(typeof(TSignal), (Action<TParam1, TParam2, TParam3, TParam4>)((p1, p2, p3, p4) => method((THandler)binder.Handler())(p1, p2, p3, p4)));
			return binder;
		}
	}
}
