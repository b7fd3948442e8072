/*
 * Loads the "SeasonEnd" scene. It then either plays a fade on that scene's content once the
 * content exists, or shows the loading transition.
 */
using System.Collections;
using UnityEngine;
using Zenject;
using UnityEngine.SceneManagement;

namespace BriroTia
{
    public class ShowSeasonEndPopupCommandHandler
    {
        [Inject]
        PopupManager manager;
        [Inject]
        LoadingTransition loadingTransition;
        

        public void Execute(Ref<bool> showFade)
        {
            // LoadScene finishes loading on a later frame, so the scene's objects are not there
            // yet when this call returns.
            SceneManager.LoadScene("SeasonEnd");

            if (showFade)
            {
                // This handler is a plain class and cannot run coroutines itself, so the fade
                // waiter runs on CoroutineHelper's instance.
                CoroutineHelper.Instance.StartCoroutine(PlayFade());
            }
            else 
            {
                loadingTransition.Show();
            }
        }

        /// <summary>
        /// Searches for the season-end content once per frame, yielding between tries, and plays
        /// its fade as soon as an instance is found.
        /// </summary>
        IEnumerator PlayFade()
        {
            SeasonEndFullscreenContent content = Object.FindObjectOfType<SeasonEndFullscreenContent>();
			while (content == null)
			{
				yield return null;
				content = Object.FindObjectOfType<SeasonEndFullscreenContent>();
			}
			content.PlayFade();
		}
	}

}
