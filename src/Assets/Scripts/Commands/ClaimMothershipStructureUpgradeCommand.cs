/*
 * Claims a mothership structure upgrade through the "ClaimMothershipUpgrade" service. Its signal
 * derives from Signal directly instead of BaseServiceSignal, but the handler uses the same base
 * request flow. Execute blocks the screen and keeps the request. On success the screen is
 * unblocked, the level-up full-screen view is shown for the requested structure template, the
 * mothership model takes its structure levels from the response, and the reach-achievement update
 * fires. On failure the errors are shown and the screen is unblocked.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class ClaimMothershipStructureUpgradeCommand : Signal<ClaimMothershipStructureUpgradeCommand,
        ClaimMothershipUpgradeServiceRequestVO>
    {
    }

    public class  ClaimMothershipStructureUpgradeCommandHandler    : BaseServiceCommandHandler<
        ClaimMothershipUpgradeServiceRequestVOSerializer,
        ClaimMothershipUpgradeServiceRequestVO,
        ClaimMothershipUpgradeServiceResponseVOSerializer,
        ClaimMothershipUpgradeServiceResponseVO>
    {
        [Inject]
        UISignal.BlockScreenSignal blockScreenSignal;

        [Inject]
        MothershipModel mothershipModel;

        [Inject]
        ShowLevelUpStructureFullScreenCommand showLevelUpStructureFullScreenCommand;

        [Inject] 
        ModelSignal.UpdateReachAchivement UpdateReachAchivementTrigger;

    	/// <summary>
    	/// Kept from Execute because DoSuccess takes StructureTemplateId from this request, not
    	/// from the response.
    	/// </summary>
    	private ClaimMothershipUpgradeServiceRequestVO request;

    	public ClaimMothershipStructureUpgradeCommandHandler()
    	{
    		this.serviceId = "ClaimMothershipUpgrade";
    	}

    	public override void Execute(ClaimMothershipUpgradeServiceRequestVO data)
    	{
    		// Fired before base.Execute, so the screen is already blocked when the request is
    		// sent.
    		blockScreenSignal.Fire(true);
    		request = data;
    		base.Execute(data);
    	}

    	protected override void DoSuccess(ClaimMothershipUpgradeServiceResponseVO data)
        {
            blockScreenSignal.Fire(false);

    	    showLevelUpStructureFullScreenCommand.Fire(request.StructureTemplateId);
            mothershipModel.UpdateStructuresLevel(data.Mothership);
            UpdateReachAchivementTrigger.Fire();
    	}

    	protected override void DoFail(System.Collections.Generic.IDictionary<string, string> errors)
    	{
    		base.DoFail(errors);
    		blockScreenSignal.Fire(false);
    	}
    }
}
