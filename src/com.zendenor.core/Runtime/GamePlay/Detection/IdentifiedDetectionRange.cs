namespace Zendenor.GamePlay.Components.Detection
{
	using System;

	/** One of a detector's ranges, with the id its users ask for **/
	[Serializable]
	public class IdentifiedDetectionRange
	{
		public int id;
		public DetectionRange detectionRange;
	}
}
