/*
 * Disables an object while it is stunned and restores it afterward. The constructor caches
 * components from the MonoFSM. OnEnter stops and deactivates attack and movement, plays a
 * continuous effect and subscribes to the defensive component's destruction; OnExit reactivates
 * both, stops the effect and unsubscribes. If the object is destroyed while stunned, the state
 * sends the shared OnKilled event to the FSM.
 */
using System;
using Zendenor;
using UnityEngine;

namespace BriroTia
{
    public class StunState : FSMState
    {
        private MonoFSM monoFSM;
        private RotateComponent rotateComponent;
        private IOffensiveComponent offensiveComponent;
        private IMovementComponent movementComponent;
        private IDefensiveComponent defensiveComponent;
        private EffectComponent effectComponent;
        private IVisualEffect visualEffect;
        public StunState(IFSM fsm) : base(fsm)
        {
            monoFSM = fsm as MonoFSM;

            offensiveComponent = monoFSM.GetComponent<IOffensiveComponent>();
            movementComponent = monoFSM.GetComponent<IMovementComponent>();
            defensiveComponent = monoFSM.GetComponent<IDefensiveComponent>();
            effectComponent = monoFSM.GetComponent<EffectComponent>();
        }

        public override void OnEnter()
        {
            if (offensiveComponent != null)
            {
                offensiveComponent.Stop();
                offensiveComponent.IsActive = false;
            }

            if (movementComponent != null)
            {
                movementComponent.Stop();
                movementComponent.IsActive = false;
            }

            if(effectComponent != null)
            {
                visualEffect = effectComponent.PlayEffect(VisualEffectActions.Continuous);
            }

            // Unlike the other components, the defensive component is used without a null check,
            // so the object must have one.
            defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;
        }

        public override void OnExit()
        {
            if (offensiveComponent != null)
            {
                // Only IsActive is restored here; stopped attacks or movement are not restarted.
                offensiveComponent.IsActive = true;
            }

            if (movementComponent != null)
            {
                movementComponent.IsActive = true;
            }
            if(visualEffect != null)
            {
                visualEffect.Stop();
            }
            defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
        }

        private void DefensiveComponent_OnDestroyed(object sender, EventArgs e)
        {
            FSM.SendEvent((int)SharedFSMEvents.OnKilled);
        }
    }
}
