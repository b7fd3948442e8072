/*
 * Reports achievement progress by id, answering through a bool callback.
 */
namespace Zendenor
{
	using System;

	public interface ISocialGameManager
	{
		void ReportAchievementProgress(string id, float progressValue, float ratio, Action<bool> callback);
	}
}
