namespace Zendenor.GamePlay.Components.Detection
{
	/** An item that detectors can find, by its tags **/
	public interface IDetectableComponent : IItemComponent, ITagComponent
	{
	}
}
