/*
 * Initialises the ads confirmation content with the mode and shows it. The flag passed to the
 * popup manager is true only in Confirm mode.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowConfirmAdsSmallCommandHandler
	{
		[Inject] private ConfirmAdsSmallContent content;
		[Inject] private PopupManager manager;

		public void Execute(Ref<ConfirmAdsSmallContent.Mode> mode)
		{
			content.Init(mode);
			manager.Show(content.GetType(), "RC_GENERAL_PANEL_162".ToLocalizedString(), ((ConfirmAdsSmallContent.Mode) mode == ConfirmAdsSmallContent.Mode.Confirm));
		}
	}
}
