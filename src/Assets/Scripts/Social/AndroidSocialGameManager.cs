/*
 * Implements the social interface on Google Play Games through Unity's Social API. The constructor
 * activates Play Games, so the Social calls route to it. Login authenticates and, on success,
 * loads achievements; completed ones go into a dictionary and IsSynced is set. Unlock and progress
 * reports are skipped for ids already in that dictionary. Friends are fetched once and cached, and
 * profile lookups return names through a stored callback.
 */
using Zendenor;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace BriroTia
{
public class AndroidSocialGameManager : ISocialGameManager
{
	/// <summary>
	/// A single slot: a second GetProfiles before the first reply arrives replaces it, so both
	/// replies go to the newer callback.
	/// </summary>
	private Action<IList<SocialFriend>> getUserProfilesCallback;

	/// <summary>
	/// Filled only by OnAchievementLoaded, with completed achievements. UnlockAchievement does not
	/// add to it.
	/// </summary>
	private IDictionary<string,IAchievement> idCompletedAchievementDict = new Dictionary<string,IAchievement>();

	public AndroidSocialGameManager()
	{
		IsSynced = false;

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);

		PlayGamesPlatform.DebugLogEnabled = true;

		// After activation, the static Social calls in this class are served by Play Games.
		PlayGamesPlatform.Activate();
	}

	#region ISocialGameManager implementation
	
	public string UserName
	{
		get
		{
			return Social.localUser.userName;
		}
	}

	public string UserId
	{
		get
		{
			return Social.localUser.id;
		}
	}

	public IList<SocialFriend> Friends
	{
		get;
		private set;
	}

	public bool IsSynced
	{
		get;private set;
	}


	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	public void GetProfiles(List<string> userIds , Action<IList<SocialFriend>> callBack)
	{
		getUserProfilesCallback = callBack;
		Social.LoadUsers(userIds.ToArray(), OnProfileLoaded);

	}


	void OnProfileLoaded(IUserProfile[] list)
	{
		if(getUserProfilesCallback != null)
		{
			IList<SocialFriend> friends = new List<SocialFriend>();
			for(int i = 0; i< list.Length;i++)
			{
				IUserProfile profile = list[i];
				// Only the user name is kept; ids and other profile data are dropped.
				SocialFriend friend = new SocialFriend(profile.userName);
				friends.Add (friend);
			}

			getUserProfilesCallback(friends);
		}
	}

	public void UnlockAchievement(string id, Action<bool> callback)
	{
		IAchievement achieve = null;
		if(!idCompletedAchievementDict.TryGetValue(id, out achieve))
		{
			// 100 is full completion. For an id already completed, nothing is reported and the
			// callback is not called.
			Social.ReportProgress(id, 100, callback);
		}

	}

	public void ReportAchievementProgress(string id, float value, float ratio, Action<bool> callback)
	{
		IAchievement achieve = null;
		if(!idCompletedAchievementDict.TryGetValue(id, out achieve))
		{
			// The float is cut to an int, so 2.7 becomes 2 steps.
			PlayGamesPlatform.Instance.IncrementAchievement(id, (int)value , callback);
		}
	}

	public void Login(Action<ISocialResult> callback)
	{
		Social.localUser.Authenticate ((bool result) => 
			{
				if(result)
				{               
					Debug.Log("ANDROID LOGIN SUCCESS");
					LoadAchievements();
					if(callback != null) callback(new SocialGameResult(true, null));
				}
				else
				{
					Debug.Log("ANDROID LOGIN FAILED "+result);
					if(callback != null)callback(new SocialGameResult(false, null));
				}
			});   
		
	}



	public void LoadAchievements()
	{
		//Load Centralized achievements
		Social.LoadAchievements(OnAchievementLoaded);
	}
	
	void OnAchievementLoaded(IAchievement[] obj)
	{
		if(obj != null && obj.Length > 0)
		{
			for(int i = 0, max = obj.Length; i< max;i++)
			{
				IAchievement achive = obj[i];
				if(achive.completed )
				{
					// Dictionary.Add throws on an id already present, so this relies on each id
					// arriving once into the dictionary.
					idCompletedAchievementDict.Add(achive.id, achive);
				}

			}
			IsSynced = true;
		}
		else 
		{
			// A null or empty reply marks the manager unsynced but keeps entries from an earlier
			// load.
			IsSynced = false;
		}
	}






	/**
	 * Loads the friends.
	 * @param callback Callback.
	 */
	public void LoadFriends(Action<ISocialResult> callback)
	{
		// Once Friends is set, later calls report success without fetching again.
		if(Friends == null)
		{
            PlayGamesPlatform.Instance.LoadFriends(
				PlayGamesPlatform.Instance.localUser
            , result =>{

			if(result)
			{            
				Debug.Log("ANDROID LOAD FRIENDS SUCCESS "+PlayGamesPlatform.Instance.localUser.friends.Length);
				Friends = new List<SocialFriend>();

				foreach(IUserProfile friend in PlayGamesPlatform.Instance.localUser.friends)
				{
					// Null entries in the friend list are skipped.
					if(friend!= null)
					{
						SocialFriend sFriend = new SocialFriend(friend.userName);
						Friends.Add(sFriend);
					}
				}
				if(callback != null)callback(new SocialGameResult(true, null));
			}
			else
			{
				Debug.Log("ANDROID LOAD FRIENDS FAILED");
				if(callback != null)callback(new SocialGameResult(false, null));
			}
		} 
		);
		}
		else
		{
			if(callback != null)callback(new SocialGameResult(true, null));
		}
	}


	/**
	 * Shows the leaderboard.
	 */
	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	/**
	 * Shows the leaderboard for the specified category.
	 * @param leaderboardId The leaderboard to show
	 */
	public void ShowLeaderboard(string leaderboardId)
	{
		Debug.Log ("SHOW ANDROID LEADERBOARD : "+leaderboardId);
		PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboardId);
	}

	/**
	 * Submits a score to the active leader board.
	 * @param leaderboardId The leaderboard to submit to
	 * @param score the score.
	 */
	public void SubmitScore(string leaderboardId ,int score)
	{
		Debug.Log ("SUBMIT SCORE ANDROID LEADERBOARD : "+leaderboardId+" "+score);
		// The report result is ignored.
		Social.ReportScore (score, leaderboardId, (bool success) => {});
	}




	#endregion

	public IList<SocialFriend> GetFriends()
	{
		// Returns null, not the cached Friends list.
		return null;
	}

}
}
