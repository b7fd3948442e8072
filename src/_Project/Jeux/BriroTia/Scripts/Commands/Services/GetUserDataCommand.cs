/*
 * Loads the user's data. Execute sends the request and marks heroModel as not initialised. On
 * success the player model is initialised and PlayerModelInitializedSignal is fired before the map
 * and PVE mission models receive their parts. Because of that order, the map has not yet been
 * reinitialised when the signal is fired.
 */
using Zenject;

namespace BriroTia
{
	public class GetUserDataCommand : BaseServiceSignal<GetUserDataCommand,GetUserDataRequestVO>
	{
	}
	
	public class GetUserDataCommandHandler : BaseServiceCommandHandler<GetUserDataRequestVOSerializer, GetUserDataRequestVO, GetUserDataResponseVOSerializer, GetUserDataResponseVO>
	{
		[Inject]
		private PlayerModel playerModel;

		[Inject]
		private PVEMissionsModel PVEMissionsModel;

		[Inject]
		private MapModel mapModel;

        [Inject]
		private HeroModel heroModel;

		[Inject]
		private ModelSignal.PlayerModelInitializedSignal playerModelInitializedSignal;

		public GetUserDataCommandHandler ()
		{
			serviceId = "GetUserData";
		}

		override public void Execute(GetUserDataRequestVO data)
		{
			base.Execute(data);

            heroModel.IsInitialized = false;
		}
		
		override protected void DoSuccess(GetUserDataResponseVO data)
		{
			playerModel.Init(data);
			playerModelInitializedSignal.Fire();
			mapModel.Init(data.UserMap);

			this.PVEMissionsModel.Init(data.PVEMissions);

		}
	}
}
