/*
 * Defensive part that passes each hit it accepts on to a main defensive component found among its
 * parents. It also re-raises its own received events as OnAttacked, with the main component as
 * sender.
 */
using System;
using Zendenor;

namespace BriroTia
{
    public class SubDefensiveComponent : DefensiveComponent
    {
        private IDefensiveComponent mainComponent;

        public IDefensiveComponent MainComponent
        {
            get { return mainComponent; }
        }

        public event EventHandler<DefensiveComponentEventArgs> OnAttacked;

        public void Awake()
        {
            OnReceived += DefensiveComponent_OnReceived;
        }

        public void Start()
        {
            // Receive relies on this having run, because mainComponent stays null before Start.
            mainComponent = SearchInParents.FindComponent<IDefensiveComponent>(transform, 2);
        }

        public void OnDestroy()
        {
            OnReceived -= DefensiveComponent_OnReceived;
        }

        public override void Receive(IEmitterComponent source, float multiplier)
        {
            // While this part has Invincibility set, the hit is dropped and never reaches the main
            // component.
            if (!Invincibility)
            {
                mainComponent.Receive(source, multiplier);
            }
        }

        private void DefensiveComponent_OnReceived(object sender, ReceiverComponentEventArgs e)
        {
            RaiseOnAttackedEvent(e.Emitter);
        }

        private void RaiseOnAttackedEvent(IEmitterComponent source)
        {
            if (OnAttacked != null)
            {
                // The source is cast with as, so an emitter that is not an IOffensiveComponent
                // arrives as null in the args.
                OnAttacked(mainComponent, new DefensiveComponentEventArgs(source as IOffensiveComponent));
            }
        }
    }
}
