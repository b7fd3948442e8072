/*
 * Moves a unit through a NavMeshAgent, taken from the object or added to it when absent, by
 * overriding the base movement hooks. On begin, the agent gets the current speed, stopping
 * distance and destination. On each step it gets the speed again and a new destination whenever
 * the target has moved. Ending a movement clears the agent's path, and completing one clears
 * IsDestinationSet.
 */
using Zendenor;
using UnityEngine;
using UnityEngine.AI;

namespace BriroTia
{
    // Movement of a unit through its NavMeshAgent, which walks to the target (followed if it moves) at the component's speed.
    public class UnityNavmeshAgentMovementComponent : BaseMovementComponent
    {
        private NavMeshAgent agent;

        public bool IsDestinationSet { get; set; }

        private NavMeshAgent Agent
        {
            get
            {
                if (agent == null)
                {
                    agent = GetComponent<NavMeshAgent>();
                    if (agent == null)
                    {
                        agent = gameObject.AddComponent<NavMeshAgent>();
                    }
                }
                return agent;
            }
        }

        private void Awake()
        {
            OnMovementEnded += (sender, e) => Agent.ResetPath();
            OnMovementCompleted += (sender, e) => IsDestinationSet = false;
        }

        public void Warp(Vector3 position)
        {
            Agent.Warp(position);
        }

        protected override void BeginMovement()
        {
            Agent.speed = Speed;
            // The agent stops at the same distance that HasArrived tests, so it does not halt
            // short of the arrival check.
            Agent.stoppingDistance = stoppingDistance;
            Agent.isStopped = false;
            Agent.SetDestination(Target.Position);
        }

        protected override void StepMovement(float deltaTime)
        {
            Agent.speed = Speed;
            if (Agent.destination != Target.Position)
            {
                Agent.SetDestination(Target.Position);
            }
        }

        protected override bool HasArrived()
        {
            // While a path is still pending and none exists yet, remainingDistance is not
            // meaningful, so arrival is refused. The 0.01 tolerance lets stoppingDistance 1 count
            // as arrived at 1.01.
            return (Agent.hasPath || !Agent.pathPending) && Agent.remainingDistance <= stoppingDistance + 0.01f;
        }

        public override void Reset()
        {
            base.Reset();
            IsDestinationSet = false;
        }
    }
}
