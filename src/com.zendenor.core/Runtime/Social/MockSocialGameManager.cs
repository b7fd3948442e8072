/*
 * Social game manager that needs no network: user id and name come from the device, login always
 * succeeds, friends are generated, leaderboard calls only log, and achievement calls report
 * success.
 */
namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class MockSocialGameManager : ISocialGameManager
	{
		public string UserId
		{
			get { return SystemInfo.deviceUniqueIdentifier; }
		}

		public string UserName
		{
			get { return SystemInfo.deviceName; }
		}

		public void Login(Action<ISocialResult> callback)
		{
			if (callback != null)
			{
				// Success with null data, result code -1 and an empty error.
				callback(new SocialGameResult(true, null, -1, string.Empty));
			}
		}

		public IList<SocialFriend> GetFriends()
		{
			Debug.Log("LoadFriends");
			var friendList = new List<SocialFriend>();
			// Always ten friends, named Friend0 through Friend9.
			for (var i = 0; i < 10; i++)
			{
				friendList.Add(new SocialFriend("Friend" + i));
			}

			return friendList;
		}

		public void ShowLeaderboard()
		{
			Debug.Log("SHOW LEADERBOARD WITH NO ID");
		}

		public void ShowLeaderboard(string leaderboardId)
		{
			Debug.Log("SHOW LEADERBOARD " + leaderboardId);
		}

		public void SubmitScore(string leaderboardId, int score)
		{
			Debug.Log("SUBMIT LEADERBOARD SCORE TO "+ leaderboardId + " : " + score);
		}

		public void UnlockAchievement(string id, Action<bool> callback)
		{
			// Invoked without a null check, so a null callback throws here, unlike Login.
			callback(true);
		}

		public void ReportAchievementProgress(string id, float progressValue, float ratio, Action<bool> callback)
		{
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			
		}

		
	}
}
