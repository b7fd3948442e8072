/*
 * Unity's Update refreshes every range in list order while the component is active; each refresh
 * re-sorts the detectables, stores the result under the range id and then raises the exit events
 * before the enter events. InRange reads those stored lists, and SetDetectionRange adds or
 * replaces ranges by id. Subclasses only supply the candidate detectables and a distance to each.
 */
namespace Zendenor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Zendenor.GamePlay.Components.Detection;

	/**
	 * Base detector: each frame, the active detectables of other items whose tags pass the filter are sorted into its ranges,
	 * and the ones that entered or left a range are told. Subclasses give the detectables and measure the distance to them.
	 */
	public abstract class BaseDetectorComponent : BaseItemComponent, IDetectorComponent
	{
		[SerializeField]
		private TagFilter tagFilter = new TagFilter();

		[SerializeField]
		private List<IdentifiedDetectionRange> detectionRanges = new List<IdentifiedDetectionRange>();

		/// <summary>
		/// Last sorted detectables per range id; an id has an entry only after its first refresh,
		/// so InRange gives an empty list before that.
		/// </summary>
		private readonly Dictionary<int, List<IDetectableComponent>> inRange = new Dictionary<int, List<IDetectableComponent>>();

		public event EventHandler<DetectorComponentEventArgs> OnDetectionRangeEnter;
		public event EventHandler<DetectorComponentEventArgs> OnDetectionRangeExit;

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
			// Only the first range with this id is changed; a new id is appended and is refreshed
			// from the next Update on.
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

		/** The detectables in a range, as last sorted, or as they are now if update is set (entering and leaving are told on the next sorting) **/
		public IList<IDetectableComponent> InRange(int detectionRangeId = 0, bool update = false)
		{
			IdentifiedDetectionRange item = detectionRanges.Find(r => r.id == detectionRangeId);
			if (item != null && update)
			{
				return Sort(item);
			}
			List<IDetectableComponent> found;
			// A copy is returned so callers cannot change the list the next refresh compares
			// against.
			return inRange.TryGetValue(detectionRangeId, out found) ? new List<IDetectableComponent>(found) : new List<IDetectableComponent>();
		}

		public override void Reset()
		{
			// Ranges are kept; with the stored lists emptied, the next refresh reports everything
			// in range as entering again and raises no exit events.
			inRange.Clear();
			tagFilter.Clear();
		}

		protected abstract IEnumerable<IDetectableComponent> Detectables { get; }

		protected abstract float DistanceTo(IDetectableComponent detectable);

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
			List<IDetectableComponent> current = Sort(range);
			// The new list is stored before any event is raised, so handlers calling InRange
			// already see it.
			inRange[range.id] = current;
			// Exits are raised before entries; Contains makes each comparison a linear search
			// through the other list.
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

		private List<IDetectableComponent> Sort(IdentifiedDetectionRange range)
		{
			List<IDetectableComponent> current = new List<IDetectableComponent>();
			foreach (IDetectableComponent detectable in Detectables)
			{
				// Skips the detector's own object, inactive or hidden detectables, tags the filter
				// rejects, and distances outside min..max inclusive; DistanceTo is reached only
				// after the other checks pass.
				if (detectable.gameObject != gameObject && detectable.IsActive && detectable.gameObject.activeInHierarchy
					&& tagFilter.HasTag(detectable.TagList.Tags) && range.detectionRange.Contains(DistanceTo(detectable)))
				{
					current.Add(detectable);
				}
			}
			return current;
		}
	}
}
