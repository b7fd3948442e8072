namespace Zendenor.GamePlay.Components.Detection
{
	using System.Collections.Generic;
	using UnityEngine;

	/** Detector of the sphere detectables, by the distance from the item to their body; its sphere collider spans its ranges **/
	public class SphereDetectorPhysics3DComponent : BaseDetectorComponent
	{
		[SerializeField]
		private SphereCollider sphereCollider;

		public SphereCollider SphereCollider
		{
			get
			{
				if (sphereCollider == null)
				{
					sphereCollider = gameObject.AddComponent<SphereCollider>();
				}
				return sphereCollider;
			}
		}

		protected override IEnumerable<IDetectableComponent> Detectables
		{
			get { return SphereDetectableComponent.Enabled.ToArray(); }
		}

		protected override float DistanceTo(IDetectableComponent detectable)
		{
			return ((SphereDetectableComponent)detectable).DistanceFrom(transform.position);
		}
	}
}
