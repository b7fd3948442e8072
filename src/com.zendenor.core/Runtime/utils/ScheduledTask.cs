/*
 * Immutable entry for one scheduled callback; Time is the absolute due time on the scheduler's
 * clock, current time plus delay, not the delay itself.
 */
namespace Zendenor
{
	using System;

	/**
	 * Task for timer class scheduler
	 */
	class ScheduledTask
	{
		public ScheduledTask(string id, double time, object data, Action<object> callback)
		{
			Id = id;
			Time = time;
			Data = data;
			Callback = callback;
		}

		public string Id { get; private set; }

		public double Time { get; private set; }

		public object Data { get; private set; }

		public Action<object> Callback { get; private set; }
	}
}
