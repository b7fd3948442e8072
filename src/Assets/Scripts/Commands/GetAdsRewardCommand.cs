/*
 * Claims the ad reward through the "GetAdsReward" service and blocks the screen after the request
 * is sent. On success it clears the bad-connection manager's UnityAdsHack flag, restarts the ads
 * crate cooldown from the server clock, unblocks the screen and opens the returned crates in the
 * full-screen view. On failure the errors are shown and the screen is unblocked.
 */
using System.Collections;
using Zenject;
using UnityEngine;

namespace BriroTia
{
    public class GetAdsRewardCommand : BaseServiceSignal<GetAdsRewardCommand, GetAdsRewardRequestVO> {
    }

    public class GetAdsRewardCommandHandler : BaseServiceCommandHandler<GetAdsRewardRequestVOSerializer, GetAdsRewardRequestVO, GetAdsRewardResponseVOSerializer, GetAdsRewardResponseVO>
    {
    	[Inject] PlayerModel playerModel;
        [Inject] ServerModel serverModel;
        [Inject] GameDataModel gameDataModel;
    	[Inject] ShowOpenCrateFullScreenCommand showOpenCrateFullScreenCommand;
    	[Inject] UISignal.BlockScreenSignal blockScreenSignal;


    	public GetAdsRewardCommandHandler()
    	{
    		this.serviceId = "GetAdsReward";
    	}

    	public override void Execute(GetAdsRewardRequestVO data)
    	{
    		base.Execute(data);
    		blockScreenSignal.Fire(true);
    	}
    		
        protected override void DoSuccess(GetAdsRewardResponseVO data)
        {
            BadConnectionManager.Instance.UnityAdsHack = false;
            // Next availability is the server time plus the configured cooldown. For example, with
            // UTCTime 1000 and AdsCrateCooldown 300, the ads crate becomes available again at
            // 1300, in whatever unit UTCTime uses.
            playerModel.NextAdsCrateAvailability.Value = gameDataModel.GameConfigs.AdsCrateCooldown + serverModel.UTCTime.Value;
            blockScreenSignal.Fire(false);
            showOpenCrateFullScreenCommand.Fire(data.Crates, false, false);
    	}

    	protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
    	{
    		base.DoFail(errors);
    		blockScreenSignal.Fire(false);
    	}
    }
}
