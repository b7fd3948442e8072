namespace Zendenor.GamePlay.Components.Detection
{
	using System;

	/** A detectable that entered or left one of a detector's ranges **/
	public class DetectorComponentEventArgs : EventArgs
	{
		public IDetectableComponent DetectableComponent { get; private set; }
		public int DetectorRangeId { get; private set; }

		public DetectorComponentEventArgs(IDetectableComponent detectableComponent, int detectorRangeId)
		{
			DetectableComponent = detectableComponent;
			DetectorRangeId = detectorRangeId;
		}
	}
}
