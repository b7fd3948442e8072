/*
 * Freezes the FSM's object when the game ends. The constructor casts the FSM to MonoFSM and caches
 * its movement and offensive components. OnEnter stops each of them that exists and sets IsActive
 * false on every item component of the same object. OnExit does nothing, so nothing is switched
 * back on.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
    public class GameEndedState : FSMState
    {
        private MonoFSM monoFSM;
        private IMovementComponent movementComponent;
        private IOffensiveComponent offensiveComponent;
        public GameEndedState(IFSM fsm) : base(fsm)
        {
            monoFSM = fsm as MonoFSM;
            movementComponent = monoFSM.GetComponent<IMovementComponent>();
            offensiveComponent = monoFSM.GetComponent<IOffensiveComponent>();
        }

        public override void OnEnter()
        {
            if (movementComponent != null)
            {
                movementComponent.Stop();
            }
            if (offensiveComponent != null)
            {
                offensiveComponent.Stop();
            }
            IItemComponent[] allItemComponents = monoFSM.GetComponents<IItemComponent>();
            foreach (IItemComponent item in allItemComponents)
            {
                item.IsActive = false;
            }
        }

        public override void OnExit()
        {
        }
    }
}
