namespace Zendenor
{
	using Zendenor.GamePlay.Components.Detection;

	/** The area of an AOE emission: the receivers its detector finds in one of its ranges **/
	public interface IAOEEmitterComponent : IItemComponent
	{
		IDetectorComponent DetectorComponent { get; }
		int DetectorRangeId { get; set; }
	}
}
