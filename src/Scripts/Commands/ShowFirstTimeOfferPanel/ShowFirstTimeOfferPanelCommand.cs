/*
 * Parameterless Zenject signal that opens the first-time offer panel.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowFirstTimeOfferPanelCommand : Signal<ShowFirstTimeOfferPanelCommand> { }
}
