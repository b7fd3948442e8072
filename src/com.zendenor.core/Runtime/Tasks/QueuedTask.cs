/*
 * Runs queued tasks in order, each task's completion starting the next; an empty queue or the
 * first failure raises this task's own completion.
 */
namespace Zendenor
{
	using System.Collections.Generic;
	using UnityEngine;

	public class QueuedTask : SimpleTask
	{
		Queue<ITask> tasksQueue;

		public QueuedTask(): base()
		{
			tasksQueue = new Queue<ITask>();
		}

		public void AddTask(ITask task)
		{
			tasksQueue.Enqueue(task);
		}

		override
		public void Run()
		{
			if (tasksQueue.Count > 0)
			{
				ITask currentTask = tasksQueue.Dequeue();
				// Subscribed before Run so that a task which finishes synchronously still advances
				// the queue.
				currentTask.TaskComplete += RunNextTask;
				currentTask.Run();
			}
			else
			{
				this.OnTaskComplete(new TaskEventArgs(true));
			}
		}

		private void RunNextTask(object sender, TaskEventArgs e)
		{
			(sender as ITask).TaskComplete -= RunNextTask;
			// On failure the remaining tasks stay in the queue.
			if (e.Success)
				this.Run();
			else
				this.OnTaskComplete(e);
		}
	}
}
