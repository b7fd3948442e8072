namespace Zendenor.GamePlay.Components.Detection
{
	using System.Collections.Generic;
	using UnityEngine;

	/** A detectable whose body is a sphere collider; the enabled ones are listed for the detectors **/
	public class SphereDetectableComponent : BaseItemComponent, IDetectableComponent
	{
		internal static readonly List<SphereDetectableComponent> Enabled = new List<SphereDetectableComponent>();

		[SerializeField]
		private TagList tagList = new TagList();

		[SerializeField]
		private SphereCollider sphereCollider;

		public TagList TagList
		{
			get { return tagList; }
		}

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

		/** Distance from a point to the surface of the body **/
		internal float DistanceFrom(Vector3 position)
		{
			Bounds body = SphereCollider.bounds;
			return Mathf.Max(0f, Vector3.Distance(position, body.center) - body.extents.x);
		}

		private void OnEnable()
		{
			Enabled.Add(this);
		}

		private void OnDisable()
		{
			Enabled.Remove(this);
		}

		public override void Reset()
		{
			tagList.Clear();
		}
	}
}
