/*
 * Base task: subclasses implement Run and call OnTaskComplete, which raises TaskComplete with a
 * success flag when anyone subscribed.
 */
namespace Zendenor
{
	using System;

	public abstract class SimpleTask : ITask
	{
		#region ITask implementation

		public abstract void Run();

		public event EventHandler<TaskEventArgs> TaskComplete;

		protected virtual void OnTaskComplete(TaskEventArgs e)
		{
			if (TaskComplete != null)
				TaskComplete(this, e);
		}

		#endregion
	}

	public class TaskEventArgs : EventArgs
	{
		public TaskEventArgs(bool success)
		{
			this.Success = success;
		}

		public bool Success { get; private set; }
	}
}
