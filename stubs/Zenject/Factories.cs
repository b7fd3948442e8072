// Replacement for Zenject: factories and memory pools (Factory<T>, IFactory<T>, MemoryPool<T>, MonoMemoryPool<T>).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
	public interface IFactory<TValue>
	{
		TValue Create();
	}

	public class Factory<TValue> : IFactory<TValue>
	{
		internal Func<TValue> creator;

		public TValue Create()
		{
			// Builds the value only by calling the internal creator delegate, so Create throws
			// NullReferenceException if that delegate was never set; Zenject's Factory builds its
			// value through the container binding instead.
			return creator();
		}
	}

	public enum PoolExpandMethods
	{
		OneAtATime,
		Double,
		Disabled
	}

	public class MemoryPoolSettings
	{
		public int InitialSize;
		public PoolExpandMethods ExpandMethod;
	}

	public class MemoryPool<TValue>
	{
		readonly Stack<TValue> inactive = new Stack<TValue>();
		IFactory<TValue> factory;
		MemoryPoolSettings settings;

		public int NumTotal { get; private set; }

		[Inject]
		void Construct(IFactory<TValue> factory, MemoryPoolSettings settings)
		{
			this.factory = factory;
			this.settings = settings;
			ExpandPoolBy(settings.InitialSize);
		}

		public void ExpandPoolBy(int count)
		{
			for (int i = 0; i < count; i++)
			{
				TValue item = factory.Create();
				OnCreated(item);
				inactive.Push(item);
				NumTotal++;
			}
		}

		public TValue Spawn()
		{
			if (inactive.Count == 0)
			{
				if (settings.ExpandMethod == PoolExpandMethods.Disabled)
					throw new InvalidOperationException("Pool " + GetType().Name + " exceeded its fixed size of " + NumTotal);
				ExpandPoolBy(settings.ExpandMethod == PoolExpandMethods.Double && NumTotal > 0 ? NumTotal : 1);
			}
			TValue item = inactive.Pop();
			OnSpawned(item);
			Reinitialize(item);
			return item;
		}

		public void Despawn(TValue item)
		{
			OnDespawned(item);
			inactive.Push(item);
		}

		protected virtual void OnCreated(TValue item) { }
		protected virtual void OnSpawned(TValue item) { }
		protected virtual void OnDespawned(TValue item) { }
		protected virtual void Reinitialize(TValue item) { }
	}

	public class MonoMemoryPool<TValue> : MemoryPool<TValue> where TValue : Component
	{
		protected override void OnCreated(TValue item) { item.gameObject.SetActive(false); }
		protected override void OnSpawned(TValue item) { item.gameObject.SetActive(true); }
		protected override void OnDespawned(TValue item) { item.gameObject.SetActive(false); }
	}
}
