/*
 * Shows the update popup. It uses the same title key as the maintenance popup and passes the
 * caller's flag as the third Show argument.
 */
using UnityEngine;
using Zenject;
using UnityEngine.SceneManagement;

namespace BriroTia
{
    public class ShowUpdateCommandHandler
	{
		[Inject]
		PopupManager manager;
		[Inject]
		UpdateSmallContent updateSmallContent;

		public void Execute(Ref<bool> close)
		{
            string title = "RC_GENERAL_PANEL_066".ToLocalizedString();

			manager.Show(updateSmallContent.GetType(), title, close);
		}
	}

}
