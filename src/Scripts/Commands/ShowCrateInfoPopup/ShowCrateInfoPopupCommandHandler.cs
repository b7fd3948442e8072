/*
 * Initialises the crate info content and shows it with a title chosen from the crate's situation.
 * A slot index other than the free-slot constant picks a title based on whether opening has
 * started. Otherwise the title is chosen, in this order, by whether the crate is purchasable or
 * matches the configured free, ads or bonus crate id.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowCrateInfoPopupCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private PlayerModel playerModel;
		[Inject] private GameDataModel gameDataModel;
		[Inject] private CrateInfosSmallContent content;

		public void Execute(CrateVO vo, Ref<int> slotIndex, Ref<CrateInfoMode> mode)
		{
			content.Init(vo, slotIndex, mode);

			// The title stays empty when no branch matches, for example for a free-slot crate that
			// is not purchasable and matches none of the configured ids.
			string title = string.Empty;

			if(slotIndex != Constants.FREE_SLOT_INDEX)
			{
				title = string.Format("RC_GENERAL_PANEL_243".ToLocalizedString(), vo.Name.ToLocalizedString());

				if(playerModel.GetRewardAtIndex(slotIndex).OpenStarted)
				{
					title = string.Format("RC_GENERAL_PANEL_260".ToLocalizedString(), vo.Name.ToLocalizedString());
				}
				else
				{
					title = string.Format("RC_GENERAL_PANEL_243".ToLocalizedString(), vo.Name.ToLocalizedString());
				}
			}
			else if(vo.IsPurchasable)
			{
				title = string.Format("RC_GENERAL_PANEL_093".ToLocalizedString(), vo.Name.ToLocalizedString());
			}
			else if(vo.Id == gameDataModel.GameConfigs.FreeCrateId)
			{
				title = string.Format("RC_GENERAL_PANEL_274".ToLocalizedString(), vo.Name.ToLocalizedString());
			}
			else if(vo.Id == gameDataModel.GameConfigs.AdsCrateId)
			{
				title = string.Format("RC_GENERAL_PANEL_162".ToLocalizedString(), vo.Name.ToLocalizedString());
			}
			else if(vo.Id == gameDataModel.GameConfigs.BonusCrateId)
			{
				title = string.Format("RC_GENERAL_PANEL_320".ToLocalizedString(), vo.Name.ToLocalizedString());
			}

			// Only OpenAds mode passes false here.
			var showTitle = mode == CrateInfoMode.OpenAds ? false : true;
			manager.Show(content.GetType(), title, showTitle);
		}
	}
}
