/*
 * Sets the download content's text to the given message and shows it under a localized title,
 * passing false as the flag.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDownloadPopupCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private DownloadSmallContent downloadPopupContent;

		public void Execute(string message)
		{
			string titleLocalizationKey = "RC_GENERAL_PANEL_244".ToLocalizedString();
			downloadPopupContent.SetText(message);
			manager.Show(downloadPopupContent.GetType(), titleLocalizationKey, false);
		}
	}
}
