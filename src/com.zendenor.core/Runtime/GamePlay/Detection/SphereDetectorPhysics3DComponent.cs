namespace Zendenor.GamePlay.Components.Detection
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/**
	 * Detector over a sphere around its item: each frame, the enabled and active sphere detectables whose tags pass the filter
	 * are sorted into its ranges by the distance to their body, and the ones that entered or left a range are told.
	 */
	public class SphereDetectorPhysics3DComponent : BaseItemComponent, IDetectorComponent
	{
		[SerializeField]
		private SphereCollider sphereCollider;

		[SerializeField]
		private TagFilter tagFilter = new TagFilter();

		[SerializeField]
		private List<IdentifiedDetectionRange> detectionRanges = new List<IdentifiedDetectionRange>();

		private readonly Dictionary<int, List<IDetectableComponent>> inRange = new Dictionary<int, List<IDetectableComponent>>();

		public event EventHandler<DetectorComponentEventArgs> OnDetectionRangeEnter;
		public event EventHandler<DetectorComponentEventArgs> OnDetectionRangeExit;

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

		public TagFilter TagFilter
		{
			get { return tagFilter; }
		}

		public IList<IdentifiedDetectionRange> DetectionRanges
		{
			get { return detectionRanges; }
		}

		public virtual void SetDetectionRange(int detectionRangeId, DetectionRange range)
		{
			IdentifiedDetectionRange item = detectionRanges.Find(r => r.id == detectionRangeId);
			if (item == null)
			{
				detectionRanges.Add(new IdentifiedDetectionRange { id = detectionRangeId, detectionRange = range });
			}
			else
			{
				item.detectionRange = range;
			}
		}

		public DetectionRange GetDetectionRange(int detectionRangeId)
		{
			IdentifiedDetectionRange item = detectionRanges.Find(r => r.id == detectionRangeId);
			return item != null ? item.detectionRange : null;
		}

		public IList<IDetectableComponent> InRange(int detectionRangeId = 0, bool update = false)
		{
			IdentifiedDetectionRange item = detectionRanges.Find(r => r.id == detectionRangeId);
			if (item != null && update)
			{
				Refresh(item);
			}
			List<IDetectableComponent> found;
			return inRange.TryGetValue(detectionRangeId, out found) ? new List<IDetectableComponent>(found) : new List<IDetectableComponent>();
		}

		public override void Reset()
		{
			inRange.Clear();
			tagFilter.Clear();
		}

		private void Update()
		{
			if (IsActive)
			{
				for (int i = 0; i < detectionRanges.Count; i++)
				{
					Refresh(detectionRanges[i]);
				}
			}
		}

		private void Refresh(IdentifiedDetectionRange range)
		{
			List<IDetectableComponent> previous;
			if (!inRange.TryGetValue(range.id, out previous))
			{
				previous = new List<IDetectableComponent>();
			}
			List<IDetectableComponent> current = new List<IDetectableComponent>();
			Vector3 position = transform.position;
			foreach (SphereDetectableComponent detectable in SphereDetectableComponent.Enabled.ToArray())
			{
				if (detectable.gameObject != gameObject && detectable.IsActive && detectable.gameObject.activeInHierarchy
					&& tagFilter.HasTag(detectable.TagList.Tags) && range.detectionRange.Contains(detectable.DistanceFrom(position)))
				{
					current.Add(detectable);
				}
			}
			inRange[range.id] = current;
			foreach (IDetectableComponent left in previous)
			{
				if (!current.Contains(left))
				{
					OnDetectionRangeExit?.Invoke(this, new DetectorComponentEventArgs(left, range.id));
				}
			}
			foreach (IDetectableComponent entered in current)
			{
				if (!previous.Contains(entered))
				{
					OnDetectionRangeEnter?.Invoke(this, new DetectorComponentEventArgs(entered, range.id));
				}
			}
		}
	}
}
