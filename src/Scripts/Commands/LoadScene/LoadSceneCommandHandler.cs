/*
 * Loads a Unity scene behind a loading transition and hides the transition once the new scene has
 * had time to initialise. Execute picks the target, replacing Game with Loading when season time
 * is negative. If no load is running, it shows the transition and lets its in-completed event call
 * Load. If a load is running, it sets cancel and starts an async load directly. OnSceneLoaded
 * unsubscribes itself and starts WaitForInitAndHide, which then hides the transition, clears both
 * flags and unloads unused assets.
 */
namespace BriroTia
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using Zenject;

	public class LoadSceneCommandHandler
	{
		[Inject] private ServerModel serverModel;
		[Inject] private LoadingTransition loadingTransition;
		[Inject] private TutorialSignal.EnterMainMenuSignal enterMainMenuSignal;
		[Inject] private AudioManager audioManager;
		[Inject] private BattleSignal.LoadingOverSignal loadingOverSignal;
		[Inject] private GlobalResourcesManager globalResourcesManager;

		private string levelName;
		private const int frameToSkipForInit = 10;
		private bool isLoading;
		private bool cancel;
		private bool battleLoaded;

		public void Execute(string levelName)
		{
			if(serverModel.SeasonRemainingTime.Value < 0 && levelName == "Game")
			{
				Debug.LogWarning("Cycle remaining time : " + serverModel.SeasonRemainingTime.Value);
				this.levelName = "Loading";
			}
			else
			{
				this.levelName = levelName;
			}
			if(isLoading)
			{
				cancel = true;
				SceneManager.sceneLoaded += OnSceneLoaded;
				SceneManager.LoadSceneAsync(this.levelName);
			}
			else
			{
				loadingTransition.OnInCompleted += Load;
				loadingTransition.Show();
			}
		}

		private void Load()
		{
			loadingTransition.OnInCompleted -= Load;
			isLoading = true;
			if(levelName == "Game")
			{
				enterMainMenuSignal.Fire();
			}
			// The load is skipped while cancel is set, because a request made during a load starts
			// its own asynchronous load in Execute.
			if(!cancel)
			{
				SceneManager.sceneLoaded += OnSceneLoaded;
				SceneManager.LoadScene(levelName);
			}
		}

		private void OnSceneLoaded(Scene currentScene, LoadSceneMode arg1)
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
			CoroutineHelper.Instance.StartCoroutine(WaitForInitAndHide(currentScene));
		}

		private void OnBattleLoadingOver()
		{
			battleLoaded = true;
		}

		private IEnumerator WaitForInitAndHide(Scene currentScene)
		{
			if(currentScene.name == "Combat")
			{
				loadingOverSignal += OnBattleLoadingOver;
				// The flag is reset before waiting so a value left over from an earlier battle
				// load cannot end the wait at once.
				battleLoaded = false;
				while(!battleLoaded)
				{
					yield return null;
				}
				loadingOverSignal -= OnBattleLoadingOver;
			}
			else
			{
				// Scenes other than Combat wait a fixed number of frames, frameToSkipForInit,
				// which is ten here.
				int i = 0;
				while(i < frameToSkipForInit)
				{
					yield return null;
					i++;
				}
			}
			loadingTransition.Hide();
			isLoading = false;
			cancel = false;
			globalResourcesManager.UnloadUnusedAssets();
		}
	}
}
