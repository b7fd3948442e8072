/*
 * Defensive component that keeps a list of points to walk to around it. RefreshWalkPoints fills
 * the list from the inspector-assigned static transforms or, when none are set, from the given
 * path points that lie within 1.5 units of this object.
 */
using System.Collections.Generic;
using Zendenor;
using UnityEngine;

namespace BriroTia
{
    public class RagnaDefensiveComponent : DefensiveComponent
    {
        private const int kWalkPointsCount = 12;
        private List<Vector3> walkToPoints = new List<Vector3>();
        public IList<Vector3> WalkToPoints { get { return walkToPoints; } }

        [SerializeField]
        [Tooltip("If static points are defined they will be used instead of generated point (usefull for walls).")]
        List<Transform> staticWalkToPoints;

        internal void RefreshWalkPoints(List<Vector3> path)
        {
            walkToPoints.Clear();
            // Recomputed on each call, so static points added later switch the mode at the next
            // refresh.
            useDynamicPoints = staticWalkToPoints.Count == 0;

            if (useDynamicPoints)
            {
                Vector3 buildingPosition = transform.position;
                foreach (Vector3 point in path)
                {
                    // A path point 1.2 units from this object is kept, and one 2 units away is
                    // dropped.
                    if (Vector3.Distance(point, buildingPosition) <= 1.5f)
                        walkToPoints.Add(point);
                }
            }
            else
            {
                // When static points exist, the path argument is ignored entirely.
                for (int i = 0; i < staticWalkToPoints.Count; i++)
                {
                    walkToPoints.Add(staticWalkToPoints[i].transform.position);
                }
            }
        }

        private bool useDynamicPoints;
    }
}
