/*
 * Fires the colony-destroyed UI signal with true, then puts the map view into its destroyed-colony
 * state.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowDestroyedColonyCommandHandler
	{
		[Inject] private UISignal.ColonyDestroyedSignal colonyDestroyedSignalTrigger;
		[Inject] private MapView mapView;

		public void Execute()
		{
			colonyDestroyedSignalTrigger.Fire(true);
			mapView.SetDestroyColony();
		}
	}
}
