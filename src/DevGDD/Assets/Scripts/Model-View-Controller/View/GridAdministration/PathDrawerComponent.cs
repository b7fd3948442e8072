/*
 * Each frame, draws the parent NavMeshAgent's current path as a line through its corners and moves
 * a projected marker to the last corner; both are hidden while the path has fewer than two
 * corners.
 */
using UnityEngine;
using UnityEngine.AI;

namespace BriroTia
{
    public class PathDrawerComponent : MonoBehaviour
    {
        [SerializeField]
        private Transform target = null;

        [SerializeField]
        private Projector targetProjector = null;

        [SerializeField]
        private LineRenderer path;

        private NavMeshAgent agent;
        /// <summary>
        /// A 90-degree turn on X points the projector's forward axis straight down.
        /// </summary>
        private Vector3 targetRotation = new Vector3(90f, 0, 0);

        private void Start()
        {
            this.agent = transform.parent.GetComponent<NavMeshAgent>();
        }

        private void Update()
        {
            var cornerCount = this.agent.path.corners.Length;
            
            // With one corner or none there is no segment to draw, so the line and the marker are
            // switched off.
            if(cornerCount > 1)
            {
                this.path.enabled = true;
                path.positionCount = cornerCount;
                path.SetPositions(this.agent.path.corners);

                this.targetProjector.enabled = true;
                this.target.position = this.agent.path.corners[cornerCount - 1];
                this.target.eulerAngles = targetRotation;
            }
            else
            {
                this.path.enabled = false;
                this.targetProjector.enabled = false;
            }
        }
    }
}
