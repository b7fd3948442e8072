/*
 * Prompt whose button starts a battle scene load with the flag set to true, then hides the popup;
 * Init only sets the button text.
 */
using System;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class TestYourDefensesSmallContent : BasePopupContent
	{
		[SerializeField]
		private RagnaUIText testButton;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private LoadBattleSceneCommand loadBattleSceneCommand;

		[Inject]
		private GameManager gameManager;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void Init()
		{
			testButton.text = "RC_GENERAL_BUTTON_019".ToLocalizedString();
		}

		public void TestDefenses()
		{
			loadBattleSceneCommand.Fire(true);
			hidePopupSignal.Fire(Popup.Small);
		}
	}
}
