using Zendenor;
using UnityEngine;
using UnityEngine.AI;

namespace BriroTia
{
    /// Movement of a unit through its NavMeshAgent, which walks to the target (followed if it moves) at the component's speed.
    public class UnityNavmeshAgentMovementComponent : BaseMovementComponent
    {
        private NavMeshAgent agent;

        public bool IsDestinationSet { get; set; }

        private void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
            if (agent == null)
            {
                agent = gameObject.AddComponent<NavMeshAgent>();
            }
            OnMovementEnded += (sender, e) => agent.ResetPath();
            OnMovementCompleted += (sender, e) => IsDestinationSet = false;
        }

        public void Warp(Vector3 position)
        {
            agent.Warp(position);
        }

        protected override void BeginMovement()
        {
            agent.speed = Speed;
            agent.stoppingDistance = stoppingDistance;
            agent.isStopped = false;
            agent.SetDestination(Target.Position);
        }

        protected override void StepMovement(float deltaTime)
        {
            agent.speed = Speed;
            if (agent.destination != Target.Position)
            {
                agent.SetDestination(Target.Position);
            }
        }

        protected override bool HasArrived()
        {
            return agent.remainingDistance <= stoppingDistance + 0.01f;
        }

        public override void Reset()
        {
            base.Reset();
            IsDestinationSet = false;
        }
    }
}
