/*
 * Detection component that, after each range update, widens its sphere collider's radius to the
 * largest maximum among all configured detection ranges.
 */
using Zendenor.GamePlay.Components.Detection;
using UnityEngine;

namespace BriroTia
{
    public class BriroTiaDetectionComponent : SphereDetectorPhysics3DComponent
    {
        public bool detectInvisibleUnits;

        public override void SetDetectionRange(int detectionRangeId, DetectionRange range)
        {
            base.SetDetectionRange(detectionRangeId, range);

            if (SphereCollider == null)
            {
                Debug.LogError("Collider not assigned to detector : " + gameObject.name);
                return;
            }

            foreach (var item in DetectionRanges)
            {
                // The radius only ever grows here, so setting a smaller range leaves the larger
                // radius in place.
                if (SphereCollider.radius < item.detectionRange.max)
                    SphereCollider.radius = item.detectionRange.max;
            }
        }
    }
}
