namespace Zendenor.GamePlay.Components.Detection
{
	using System;

	/** A distance band around a detector, from min to max **/
	[Serializable]
	public class DetectionRange
	{
		public float min;
		public float max;

		public DetectionRange(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

		public bool Contains(float distance)
		{
			return min <= distance && distance <= max;
		}
	}
}
