/*
 * Initialises the first-time offer content without arguments, then shows it under a localized
 * title.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowFirstTimeOfferPanelCommandHandler
	{
		[Inject] FirstTimeOfferPanelContent content;
		[Inject] PopupManager manager;

		public void Execute()
		{
			content.Init();
			manager.Show(content.GetType(), "RC_GENERAL_PANEL_349".ToLocalizedString(), true);
		}
	}
}
