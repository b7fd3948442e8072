/*
 * Loads the static game data. On success it initialises gameDataModel and applies the log
 * configuration to ragnaLogManager, but only when the reply carries shop data; a reply without it
 * leaves both untouched.
 */
using Zenject;

namespace BriroTia
{
	public class LoadGameDataCommand : BaseServiceSignal<LoadGameDataCommand,LoadGameDataServiceRequestVO>
	{
	}
	
	public class LoadGameDataCommandHandler : BaseServiceCommandHandler<LoadGameDataServiceRequestVOSerializer, LoadGameDataServiceRequestVO, LoadGameDataServiceResponseVOSerializer, LoadGameDataServiceResponseVO>
	{
		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private RagnaLogManager ragnaLogManager;

		public LoadGameDataCommandHandler ()
		{
			serviceId = "LoadGameData";
		}
		
		override protected void DoSuccess(LoadGameDataServiceResponseVO data)
		{
			if (data.ShopData != null)
			{
				gameDataModel.Init(data);
				ragnaLogManager.SetConfig (data.LogConfig);
			}
		}
	}
}
