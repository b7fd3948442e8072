using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using UnityEngine;

namespace BriroTia
{
    // The area of an item's AOE attacks: what the item's own detector finds in the chosen range.
    public class BriroTiaAOEEmitter : BriroTiaBaseItemComponent, IAOEEmitterComponent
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
    }
}
