/*
 * A runnable task exposing a TaskComplete event with TaskEventArgs.
 */
namespace Zendenor
{
	using System;

	public interface ITask
	{
		void Run();

		event EventHandler<TaskEventArgs> TaskComplete;
	}
}
