/*
 * Schedules work under an id and time, with data and a callback.
 */
namespace Zendenor
{
	using System;

	public interface IScheduler
	{
		void ScheduleTask(string id, int time, object data, Action<object> callback);
	}
}
