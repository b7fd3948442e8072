/*
 * End-of-season popup. Init shows the current league, whether a crate reward is pending, and
 * whether the player was promoted, kept or demoted compared with the previous league. Claiming
 * fires the claim command, clears the pending reward and hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class SeasonEndSmallContent : BasePopupContent
	{
		[Inject]
		private PlayerModel playerModel;

		[Inject]
		private ClaimEndSeasonRewardCommand claimEndSeasonRewardCommand;

		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private GlobalResourcesManager globalResources;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[SerializeField]
		private RagnaUIText promotionLabel;

		[SerializeField]
		private RagnaUIText leagueNameLabel;

		[SerializeField]
		private RawImage leagueIcon;

		[SerializeField]
		private RagnaUIText leagueOrderLabel;

		[SerializeField]
		private GameObject promoted;

		[SerializeField]
		private RagnaUIText rewardLabel;

		[SerializeField]
		private RawImage crateImage;

		[SerializeField]
		private RagnaUIText buttonLabel;

		public override Popup Type
		{
			get
			{
				return Popup.Small;
			}
		}

		public void OnClaimReward()
		{
			claimEndSeasonRewardCommand.Fire(new ClaimEndSeasonRewardRequestVO());
			// Setting -1 makes a later Init take the no-reward branch, which hides the crate
			// image's parent.
			playerModel.PendingLeagueReward = -1;
			hidePopupSignal.Fire(Popup.Small);
		}

		public void Init()
		{
			LeagueVO leagueVO = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
			LeagueVO previousLeagueVO = gameDataModel.LeagueModel.Get(playerModel.PreviousLeague);
			leagueNameLabel.text = leagueVO.DisplayName.ToLocalizedString();
			leagueIcon.texture = globalResources.GetResourceById<Texture2D>(leagueVO.IconId);
			leagueOrderLabel.text = leagueVO.SortOrder.ToString();
			// Zero or negative means no pending crate; otherwise the value is the crate id passed
			// to CrateModel.
			if (playerModel.PendingLeagueReward <= 0)
			{
				rewardLabel.text = "RC_GENERAL_PANEL_286".ToLocalizedString();
				crateImage.transform.parent.gameObject.SetActive(false);
				buttonLabel.text = "RC_GENERAL_BUTTON_016".ToLocalizedString();
			}
			else
			{
				rewardLabel.text = "RC_GENERAL_PANEL_151".ToLocalizedString();
				CrateVO crateVO = gameDataModel.CrateModel.Get(playerModel.PendingLeagueReward);
				crateImage.texture = globalResources.GetResourceById<Texture2D>(crateVO.IconId);
				buttonLabel.text = "RC_GENERAL_BUTTON_038".ToLocalizedString();
			}
			// Promotion compares league ids: previous 3 and current 4 counts as promoted, 4 then 3
			// as demoted.
			if (playerModel.PreviousLeague == playerModel.CurrentLeague)
			{
				promotionLabel.text = "RC_GENERAL_PANEL_153".ToLocalizedString();
				promoted.SetActive(false);
			}
			else if (leagueVO.Id > previousLeagueVO.Id)
			{
				promotionLabel.text = "RC_GENERAL_PANEL_152".ToLocalizedString();
				promoted.SetActive(true);
			}
			else if (leagueVO.Id < previousLeagueVO.Id)
			{
				promotionLabel.text = "RC_GENERAL_PANEL_154".ToLocalizedString();
			}
		}
	}
}
