namespace Zendenor
{
	using System;
	using System.Collections.Generic;

	public interface ISocialGameManager
	{
		string UserId { get; }

		string UserName { get; }

		void Login(Action<ISocialResult> callback);

		IList<SocialFriend> GetFriends();

		void ShowLeaderboard();

		void ShowLeaderboard(string leaderboardId);

		void SubmitScore(string leaderboardId, int score);

		void UnlockAchievement(string id, Action<bool> callback);

		void ReportAchievementProgress(string id, float progressValue, float ratio, Action<bool> callback);

		void ShowAchievementsUI();
	}
}
