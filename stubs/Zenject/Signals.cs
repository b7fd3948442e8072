// Replacement for Zenject: Zenject-5 signals (Signal<TSelf, ...> with Fire and +=/-= listeners; handlers bound by BindSignal).
using System;
using System.Collections.Generic;

namespace Zenject
{
	public abstract class SignalBase
	{
		readonly List<Delegate> handlers = new List<Delegate>();
		readonly List<Delegate> listeners = new List<Delegate>();

		internal void AddHandler(Delegate handler) { handlers.Add(handler); }
		internal void RemoveHandler(Delegate handler) { handlers.Remove(handler); }
		/// <summary>
		/// A listener added twice runs twice per Fire, and removing one never added is ignored;
		/// Zenject 5 asserts in both cases.
		/// </summary>
		protected void Listen(Delegate listener) { listeners.Add(listener); }
		protected void Unlisten(Delegate listener) { listeners.Remove(listener); }

		public bool HasHandler { get { return handlers.Count + listeners.Count > 0; } }

		protected Delegate[] Targets()
		{
			var all = new Delegate[handlers.Count + listeners.Count];
			handlers.CopyTo(all, 0);
			listeners.CopyTo(all, handlers.Count);
			return all;
		}
	}

	public abstract class Signal<TDerived> : SignalBase
	{
		public static TDerived operator +(Signal<TDerived> signal, Action listener) { signal.Listen(listener); return (TDerived)(object)signal; }
		public static TDerived operator -(Signal<TDerived> signal, Action listener) { signal.Unlisten(listener); return (TDerived)(object)signal; }

		public void Fire()
		{
			foreach (Action target in Targets()) target();
		}
	}

	public abstract class Signal<TDerived, TParam1> : SignalBase
	{
		public static TDerived operator +(Signal<TDerived, TParam1> signal, Action<TParam1> listener) { signal.Listen(listener); return (TDerived)(object)signal; }
		public static TDerived operator -(Signal<TDerived, TParam1> signal, Action<TParam1> listener) { signal.Unlisten(listener); return (TDerived)(object)signal; }

		public void AddListener(Action<TParam1> listener) { Listen(listener); }
		public void RemoveListener(Action<TParam1> listener) { Unlisten(listener); }

		public void Fire(TParam1 p1)
		{
			foreach (Action<TParam1> target in Targets()) target(p1);
		}
	}

	public abstract class Signal<TDerived, TParam1, TParam2> : SignalBase
	{
		public static TDerived operator +(Signal<TDerived, TParam1, TParam2> signal, Action<TParam1, TParam2> listener) { signal.Listen(listener); return (TDerived)(object)signal; }
		public static TDerived operator -(Signal<TDerived, TParam1, TParam2> signal, Action<TParam1, TParam2> listener) { signal.Unlisten(listener); return (TDerived)(object)signal; }

		public void Fire(TParam1 p1, TParam2 p2)
		{
			foreach (Action<TParam1, TParam2> target in Targets()) target(p1, p2);
		}
	}

	public abstract class Signal<TDerived, TParam1, TParam2, TParam3> : SignalBase
	{
		public static TDerived operator +(Signal<TDerived, TParam1, TParam2, TParam3> signal, Action<TParam1, TParam2, TParam3> listener) { signal.Listen(listener); return (TDerived)(object)signal; }
		public static TDerived operator -(Signal<TDerived, TParam1, TParam2, TParam3> signal, Action<TParam1, TParam2, TParam3> listener) { signal.Unlisten(listener); return (TDerived)(object)signal; }

		public void Fire(TParam1 p1, TParam2 p2, TParam3 p3)
		{
			foreach (Action<TParam1, TParam2, TParam3> target in Targets()) target(p1, p2, p3);
		}
	}

	public abstract class Signal<TDerived, TParam1, TParam2, TParam3, TParam4> : SignalBase
	{
		public static TDerived operator +(Signal<TDerived, TParam1, TParam2, TParam3, TParam4> signal, Action<TParam1, TParam2, TParam3, TParam4> listener) { signal.Listen(listener); return (TDerived)(object)signal; }
		public static TDerived operator -(Signal<TDerived, TParam1, TParam2, TParam3, TParam4> signal, Action<TParam1, TParam2, TParam3, TParam4> listener) { signal.Unlisten(listener); return (TDerived)(object)signal; }

		public void Fire(TParam1 p1, TParam2 p2, TParam3 p3, TParam4 p4)
		{
			foreach (Action<TParam1, TParam2, TParam3, TParam4> target in Targets()) target(p1, p2, p3, p4);
		}
	}
}
