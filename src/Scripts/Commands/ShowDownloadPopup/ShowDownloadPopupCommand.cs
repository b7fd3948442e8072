/*
 * Zenject signal carrying the message text for the download content.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDownloadPopupCommand : Signal<ShowDownloadPopupCommand, string> { }
}
