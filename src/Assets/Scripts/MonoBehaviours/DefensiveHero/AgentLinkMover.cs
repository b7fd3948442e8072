using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace BriroTia
{
    /** Moves a unit whose agent is off (a hero leaving its building) down to the ground in front of it, by the chosen method, then hands it back to its agent and movement component. **/
    public class AgentLinkMover : MonoBehaviour
    {
        public OffMeshLinkMoveMethod method = OffMeshLinkMoveMethod.Parabola;
        public float distance = 2f;
        public float height = 1.5f;
        public float duration = 0.5f;

        private IEnumerator Start()
        {
            Vector3 start = transform.position;
            Vector3 end = start + transform.forward * distance;
            end.y = 0f;
            for (float time = 0f; method != OffMeshLinkMoveMethod.Teleport && time < duration; time += Time.deltaTime)
            {
                float progress = time / duration;
                float arc = method == OffMeshLinkMoveMethod.Parabola ? height * 4f * (progress - progress * progress) : 0f;
                transform.position = Vector3.Lerp(start, end, progress) + Vector3.up * arc;
                yield return null;
            }
            transform.position = end;
            NavMeshAgent agent = GetComponent<NavMeshAgent>();
            agent.enabled = true;
            agent.Warp(end);
            GetComponent<UnityNavmeshAgentMovementComponent>().enabled = true;
        }
    }
}
