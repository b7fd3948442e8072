/*
 * Zenject signal carrying the resources for the purchase popup.
 */
using Zenject;

namespace BriroTia
{
    public class ShowPurchaseHCSmallCommand : Signal<ShowPurchaseHCSmallCommand, ResourcesVO>
    {

    }
}
