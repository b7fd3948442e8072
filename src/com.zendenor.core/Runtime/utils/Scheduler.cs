namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/**
	 * Timer scheduler: runs a task's callback with its data once its delay (seconds) has passed on the clock moved by UpdateTasks.
	 * Due tasks are checked every TickTime seconds.
	 */
	public class Scheduler : IScheduler
	{
		private readonly Dictionary<string, ScheduledTask> tasks = new Dictionary<string, ScheduledTask>();
		private double currentTime;
		private double timeSinceTick;

		public float TickTime { get; set; }

		public void ScheduleTask(string id, int time, object data, Action<object> callback)
		{
			// Throws on a duplicate id; UpdateScheduledTask replaces an existing one instead.
			tasks.Add(id, new ScheduledTask(id, currentTime + time, data, callback));
		}

		public bool IsScheduled(string id)
		{
			return tasks.ContainsKey(id);
		}

		public void UpdateScheduledTask(string id, int time, object data, Action<object> callback)
		{
			// Adds or replaces, restarting the delay from the current clock.
			tasks[id] = new ScheduledTask(id, currentTime + time, data, callback);
		}

		public void RemoveScheduledTask(string id)
		{
			tasks.Remove(id);
		}

		public void UpdateTasks(Single delta)
		{
			currentTime += delta;
			timeSinceTick += delta;
			// Due tasks fire only at tick boundaries. For example, with TickTime 1 a 0.2 s delay
			// runs about 1 s in. Time past the boundary is dropped when the counter resets.
			if (timeSinceTick < TickTime)
			{
				return;
			}
			timeSinceTick = 0;

			// Copied into a list first so callbacks may add or remove tasks; earliest due time
			// runs first.
			foreach (var task in tasks.Values.Where(t => t.Time <= currentTime).OrderBy(t => t.Time).ToList())
			{
				// Removed before the callback, so the callback may schedule the same id again; a
				// task already removed by an earlier callback is skipped.
				if (tasks.Remove(task.Id))
				{
					task.Callback(task.Data);
				}
			}
		}
	}
}
