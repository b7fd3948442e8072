/*
 * Sends a mothership structure upgrade to the "UpgradeMothershipStructure" service. On success or
 * failure it lifts the screen block, and on success it also updates structure levels and logs
 * analytics.
 */
using Zendenor;
using UnityEngine;
using Zenject;
using UISignal;
using System.Collections.Generic;

namespace BriroTia
{
	public class UpgradeMothershipStructureCommandHandler : BaseServiceCommandHandler<UpgradeMothershipStructureRequestVOSerializer, UpgradeMothershipStructureRequestVO, UpgradeMothershipStructureResponseVOSerializer, UpgradeMothershipStructureResponseVO>
	{
		[Inject]
		BlockScreenSignal blockScreenSignal;
		[Inject]
		MothershipModel mothershipModel;
		[Inject]
		IAnalyticsManager analyticsManager;

		/// <summary>
		/// Set in Execute and read in DoSuccess, because the response handler needs the requested
		/// structure id for analytics.
		/// </summary>
		UpgradeMothershipStructureRequestVO request;

		public UpgradeMothershipStructureCommandHandler() : base()
		{
			serviceId = "UpgradeMothershipStructure";
		}

		public override void Execute(UpgradeMothershipStructureRequestVO data)
		{
			// Stored before base.Execute, since the service reply may call DoSuccess, which reads
			// this field.
			request = data;
			base.Execute(data);
		}

		protected override void DoSuccess(UpgradeMothershipStructureResponseVO data)
		{
			blockScreenSignal.Fire(false);
			// Levels are updated before the analytics call, so the logged level is the one after
			// the upgrade.
			mothershipModel.UpdateStructuresLevel(data.Mothership);
			analyticsManager.LogEvent("Structure_Upgrade", string.Empty, mothershipModel.Get(request.StructureTemplateId).Level, request.StructureTemplateId.ToString());
		}

		protected override void DoFail(IDictionary<string, string> errors)
		{
			// The base failure handling runs first, then the screen block is lifted, as on
			// success.
			base.DoFail(errors);
			blockScreenSignal.Fire(false);
		}
	}
}
