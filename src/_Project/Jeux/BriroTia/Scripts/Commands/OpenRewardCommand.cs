/*
 * Opens a reward slot. Execute keeps the request in a field and blocks the screen. DoSuccess
 * unblocks the screen, updates the player's reward at the stored slot index, then picks one UI
 * outcome. A crate in the reply comes first and shows the full-screen crate opening. Otherwise, if
 * the request carries a crate and no tutorial is running, the crate info popup is shown. In every
 * other case the small popup is hidden.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using Zendenor;

namespace BriroTia
{
	public class OpenRewardCommand : BaseServiceSignal<OpenRewardCommand,OpenRewardServiceRequestVO>
	{
	}
	
	public class OpenRewardCommandHandler : BaseServiceCommandHandler<OpenRewardServiceRequestVOSerializer, OpenRewardServiceRequestVO, OpenRewardServiceResponseVOSerializer, OpenRewardServiceResponseVO>
	{
		[Inject]
		private ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		[Inject]
		private UISignal.BlockScreenSignal blockScreenSignal;

		[Inject]
		private ShowCrateInfoPopupCommand showCrateInfoPopupCommand;

		[Inject]
		private TutorialManager tutorialManager;

		[Inject]
		private PlayerModel playerModel;

		/// <summary>
		/// Set by Execute and read by DoSuccess for its slot index and crate, so it holds the
		/// latest request. A second Execute before the first reply arrives replaces it.
		/// </summary>
		private OpenRewardServiceRequestVO request;

		public OpenRewardCommandHandler ()
		{
			serviceId = "OpenReward";
		}

		override public void Execute(OpenRewardServiceRequestVO data)
		{
			base.Execute(data);
			request = data;
			blockScreenSignal.Fire(true);


		}

		override protected void DoSuccess(OpenRewardServiceResponseVO data)
		{
			blockScreenSignal.Fire(false);

			playerModel.UpdateReward(request.SlotIndex, data.Reward);

			if(data.Crate != null)
			{
				playerModel.NoCrateRewardFullPopupShown = true;
				showOpenCrateFullScreenCommand.Fire(new List<CrateOpeningVO>() { data.Crate }, false, true);
			}
			else if (request != null && request.CrateVO != null && !tutorialManager.IsTutorialInProgress())
			{
				showCrateInfoPopupCommand.Fire(request.CrateVO, request.SlotIndex, CrateInfoMode.NormalCrate);
			}
			else
			{
				hidePopupSignal.Fire(Popup.Small);
			}
		}

		override protected void DoFail(IDictionary<string,string> errors)
		{
			blockScreenSignal.Fire(false);
			base.DoFail(errors);
		}
	}
}
