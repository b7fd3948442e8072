/*
 * Zenject signal carrying the wrapped mode for the ads confirmation content.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowConfirmAdsSmallCommand : Signal<ShowConfirmAdsSmallCommand, Ref<ConfirmAdsSmallContent.Mode>> {	}
}
