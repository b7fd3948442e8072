/*
 * Zenject signal carrying a maintenance message and a Ref<bool> flag for the maintenance popup.
 */
using Zenject;

namespace BriroTia
{
	public class ShowMaintenanceCommand : Signal<ShowMaintenanceCommand, string, Ref<bool>>
	{

	}
}
