namespace Zendenor.GamePlay.Components.Detection
{
	using System;
	using System.Collections.Generic;

	/** Finds the detectables whose tags pass its filter in each of its ranges, and tells when one enters or leaves a range **/
	public interface IDetectorComponent : IItemComponent, ITagFilterComponent
	{
		event EventHandler<DetectorComponentEventArgs> OnDetectionRangeEnter;
		event EventHandler<DetectorComponentEventArgs> OnDetectionRangeExit;

		IList<IdentifiedDetectionRange> DetectionRanges { get; }

		void SetDetectionRange(int detectionRangeId, DetectionRange range);
		DetectionRange GetDetectionRange(int detectionRangeId);
		IList<IDetectableComponent> InRange(int detectionRangeId = 0, bool update = false);
	}
}
