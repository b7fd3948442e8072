namespace Zendenor
{
	using UnityEngine;
	using Zendenor.GamePlay.Components.Detection;

	/** AOE area given by the item's own detector **/
	public class AOEEmitterComponent : BaseItemComponent, IAOEEmitterComponent
	{
		[SerializeField]
		private int detectorRangeId;

		public IDetectorComponent DetectorComponent
		{
			get { return GetCachedItemComponent<IDetectorComponent>(); }
		}

		public int DetectorRangeId
		{
			get { return detectorRangeId; }
			set { detectorRangeId = value; }
		}

		public override void Reset()
		{
			detectorRangeId = 0;
		}
	}
}
