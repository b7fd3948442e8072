// Stand-in for UniRx: reactive properties and collections, Subscribe/AddTo and frame-clock observables; not the real library.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UniRx.Triggers;
using UnityEngine;

namespace UniRx
{
	public interface IObserver<T>
	{
		void OnCompleted();
		void OnError(Exception error);
		void OnNext(T value);
	}

	public interface IObservable<T>
	{
		IDisposable Subscribe(IObserver<T> observer);
	}

	sealed class AnonymousObserver<T> : IObserver<T>
	{
		readonly Action<T> onNext;
		readonly Action onCompleted;
		public AnonymousObserver(Action<T> onNext, Action onCompleted = null) { this.onNext = onNext; this.onCompleted = onCompleted; }
		public void OnNext(T value) => onNext(value);
		public void OnError(Exception error) => throw error;
		public void OnCompleted() => onCompleted?.Invoke();
	}

	sealed class AnonymousObservable<T> : IObservable<T>
	{
		readonly Func<IObserver<T>, IDisposable> subscribe;
		public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
		public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
	}

	sealed class Disposable : IDisposable
	{
		Action dispose;
		public Disposable(Action dispose) { this.dispose = dispose; }
		public bool IsDisposed => dispose == null;
		public void Dispose() { var d = dispose; dispose = null; d?.Invoke(); }
	}

	/// <summary>
	/// Subject is internal here, so game code cannot create one, whereas UniRx's Subject&lt;T&gt;
	/// is public.
	/// </summary>
	sealed class Subject<T> : IObservable<T>
	{
		readonly List<IObserver<T>> observers = new List<IObserver<T>>();
		public void OnNext(T value) { foreach (var o in observers.ToArray()) if (observers.Contains(o)) o.OnNext(value); }
		public IDisposable Subscribe(IObserver<T> observer) { observers.Add(observer); return new Disposable(() => observers.Remove(observer)); }
	}

	public class ReactiveProperty<T> : IObservable<T>
	{
		readonly Subject<T> changed = new Subject<T>();
		T value;

		public ReactiveProperty() { }
		public ReactiveProperty(T initialValue) { value = initialValue; }
		internal ReactiveProperty(IObservable<T> source) { source.Subscribe(new AnonymousObserver<T>(x => Value = x)); }

		public T Value
		{
			get => value;
			set
			{
				if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
				this.value = value;
				changed.OnNext(value);
			}
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			var subscription = changed.Subscribe(observer);
			observer.OnNext(value);
			return subscription;
		}

		public override string ToString() => value?.ToString();
	}

	public readonly struct CollectionAddEvent<T>
	{
		public CollectionAddEvent(int index, T value) { Index = index; Value = value; }
		public int Index { get; }
		public T Value { get; }
	}

	public readonly struct CollectionRemoveEvent<T>
	{
		public CollectionRemoveEvent(int index, T value) { Index = index; Value = value; }
		public int Index { get; }
		public T Value { get; }
	}

	public class ReactiveCollection<T> : Collection<T>
	{
		readonly Subject<CollectionAddEvent<T>> added = new Subject<CollectionAddEvent<T>>();
		readonly Subject<CollectionRemoveEvent<T>> removed = new Subject<CollectionRemoveEvent<T>>();

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			added.OnNext(new CollectionAddEvent<T>(index, item));
		}

		protected override void RemoveItem(int index)
		{
			var item = this[index];
			base.RemoveItem(index);
			removed.OnNext(new CollectionRemoveEvent<T>(index, item));
		}

		/// <summary>
		/// Clearing raises a remove event for each item, last item first; UniRx's
		/// ReactiveCollection raises a reset event on clear and no remove events.
		/// </summary>
		protected override void ClearItems()
		{
			var items = new List<T>(this);
			base.ClearItems();
			for (int i = items.Count - 1; i >= 0; i--) removed.OnNext(new CollectionRemoveEvent<T>(i, items[i]));
		}

		public IObservable<CollectionAddEvent<T>> ObserveAdd() => added;
		public IObservable<CollectionRemoveEvent<T>> ObserveRemove() => removed;
	}

	public static class Observable
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new AnonymousObserver<T>(onNext));

		public static IObservable<TResult> Select<T, TResult>(this IObservable<T> source, Func<T, TResult> selector) =>
			new AnonymousObservable<TResult>(o => source.Subscribe(new AnonymousObserver<T>(x => o.OnNext(selector(x)), o.OnCompleted)));

		public static ReactiveProperty<T> ToReactiveProperty<T>(this IObservable<T> source) => new ReactiveProperty<T>(source);

		public static IObservable<long> Timer(TimeSpan dueTime) => new AnonymousObservable<long>(o =>
		{
			float left = (float)dueTime.TotalSeconds;
			return MainThreadDispatcher.EveryFrame(() =>
			{
				left -= Time.deltaTime;
				if (left > 0) return true;
				o.OnNext(0);
				o.OnCompleted();
				return false;
			});
		});

		public static IObservable<T> Repeat<T>(this IObservable<T> source) => new AnonymousObservable<T>(o =>
		{
			IDisposable current = null;
			var subscription = new Disposable(() => current.Dispose());
			void Next() => current = source.Subscribe(new AnonymousObserver<T>(o.OnNext, () => { if (!subscription.IsDisposed) Next(); }));
			Next();
			return subscription;
		});

		/// <summary>
		/// This version polls every frame until it is disposed and never completes; UniRx's version
		/// completes once a destroyed Unity object is its source.
		/// </summary>
		public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector) where TSource : class =>
			new AnonymousObservable<TProperty>(o =>
			{
				var last = propertySelector(source);
				o.OnNext(last);
				return MainThreadDispatcher.EveryFrame(() =>
				{
					var current = propertySelector(source);
					if (!EqualityComparer<TProperty>.Default.Equals(last, current)) o.OnNext(last = current);
					return true;
				});
			});
	}

	public static class DisposableExtensions
	{
		public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
		{
			if (gameObjectComponent == null)
			{
				disposable.Dispose();
				return disposable;
			}
			var trigger = gameObjectComponent.GetComponent<ObservableDestroyTrigger>() ?? gameObjectComponent.gameObject.AddComponent<ObservableDestroyTrigger>();
			trigger.AddDisposableOnDestroy(disposable);
			trigger.MonitorUntilAwake();
			return disposable;
		}
	}

	public sealed class MainThreadDispatcher : MonoBehaviour
	{
		static MainThreadDispatcher instance;
		readonly List<Func<bool>> frameActions = new List<Func<bool>>();

		internal static IDisposable EveryFrame(Func<bool> action)
		{
			if (instance == null)
			{
				var go = new GameObject("MainThreadDispatcher") { hideFlags = HideFlags.HideInHierarchy };
				DontDestroyOnLoad(go);
				instance = go.AddComponent<MainThreadDispatcher>();
			}
			var actions = instance.frameActions;
			actions.Add(action);
			return new Disposable(() => actions.Remove(action));
		}

		void Update()
		{
			foreach (var action in frameActions.ToArray())
				if (frameActions.Contains(action) && !action()) frameActions.Remove(action);
		}
	}
}

namespace UniRx.Triggers
{
	public class ObservableDestroyTrigger : MonoBehaviour
	{
		readonly List<IDisposable> disposables = new List<IDisposable>();
		bool awake, monitored;

		public void AddDisposableOnDestroy(IDisposable disposable) => disposables.Add(disposable);

		internal void MonitorUntilAwake()
		{
			if (awake || monitored) return;
			monitored = true;
			var target = gameObject;
			MainThreadDispatcher.EveryFrame(() =>
			{
				if (awake) return false;
				if (target != null) return true;
				OnDestroy();
				return false;
			});
		}

		void Awake() => awake = true;

		void OnDestroy()
		{
			foreach (var d in disposables) d.Dispose();
			disposables.Clear();
		}
	}
}
