/*
 * Component that owns a Scheduler, created in Awake, forwards every scheduling call to it and
 * advances it each frame by Time.deltaTime. The public tickTime field is copied into the Scheduler
 * before every update, so Inspector changes take effect on the next frame.
 */
namespace Zendenor
{
	using System;
	using UnityEngine;

	/**
	 * Scheduler based on Monobehaviour and Update function in a scene
	 */ 
	public class MonoScheduler : MonoBehaviour, IScheduler
	{
		private Scheduler scheduler;

		public float tickTime = 1;
		public float TickTime { get { return tickTime; } }

		void Awake()
		{
			scheduler = new Scheduler();
		}

		void Update()
		{
			this.UpdateTasks(Time.deltaTime);
		}

		public void ScheduleTask(string id, int time, object data, Action<object> callback)
		{
			scheduler.ScheduleTask(id, time, data, callback);

		}

		public bool IsScheduled(string id)
		{
			return scheduler.IsScheduled(id);
		}

		public void UpdateScheduledTask(string id, int time, object data, Action<object> callback)
		{
			scheduler.UpdateScheduledTask(id, time, data, callback);
		}

		public void RemoveScheduledTask(string id)
		{
			scheduler.RemoveScheduledTask(id);
		}

		public void UpdateTasks(Single delta)
		{
			scheduler.TickTime = TickTime;
			scheduler.UpdateTasks(delta);
		}
	}
}
