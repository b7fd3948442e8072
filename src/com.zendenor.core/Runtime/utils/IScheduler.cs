namespace Zendenor
{
	using System;

	public interface IScheduler
	{
		float TickTime { get; }

		void ScheduleTask(string id, int time, object data, Action<object> callback);

		bool IsScheduled(string id);

		void UpdateScheduledTask(string id, int time, object data, Action<object> callback);

		void RemoveScheduledTask(string id);

		void UpdateTasks(Single delta);
	}
}
