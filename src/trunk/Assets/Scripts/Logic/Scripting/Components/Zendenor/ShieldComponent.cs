/*
 * Puts a shield in front of the defensive component's own damage handling. While the shield is
 * active, incoming emissions change its amount instead; once it reaches zero, later hits go to the
 * base component.
 */
using UnityEngine;

using Zendenor;
using System;

namespace BriroTia
{
    public class ShieldComponent : DefensiveComponent
    {
        public event EventHandler<DefensiveComponentEventArgs> OnAttackedShield;
        public event EventHandler OnDestroyedShield;

        public bool IsShieldActive { get; private set; }

        public float AmountShield { get; private set; }
        public float MaxAmountShield { get; private set; }

        public float healthByGenerator { get; private set; }
        


        public void Init(int nbGenerator, float healthByGenerator)
        {
            this.healthByGenerator = healthByGenerator;

            // Capacity scales with the generator count: Init(3, 100) gives 300, and calling Init
            // again re-arms a broken shield.
            this.MaxAmountShield = nbGenerator * healthByGenerator;
            this.AmountShield = MaxAmountShield;
            this.IsShieldActive = true;
            
        }
    	
        public override void OnDestroy()
        {
            base.OnDestroy();
            this.OnAttackedShield = null;
            this.OnDestroyedShield = null;
        }




        public override void Receive(IEmitterComponent source, float multiplier)
        {
            if (IsShieldActive)
            {
                // The source's slot 0 amount times the multiplier is added to the shield, so the
                // shield only shrinks when that product is negative.
                DoShieldDamage(source.GetAmount(0) * multiplier);
            }
            else
            {
                base.Receive(source, multiplier);
            }
        }

        private void DoShieldDamage(float value)
        {
            AmountShield += value;        
            // At zero or below the shield switches off and fires OnDestroyedShield once, since
            // later hits and DamageShield calls are gated on IsShieldActive; above zero
            // OnAttackedShield fires. Both events pass null args.
            if (AmountShield <= 0f)
            {
                IsShieldActive = false;
                if (OnDestroyedShield != null)
                    OnDestroyedShield(this, null);
            }
            else
            {
                if (OnAttackedShield != null)
                    this.OnAttackedShield(this, null);
            }
        }

        public void DamageShield()
        {
            if(IsShieldActive)
            {
                // Removes one generator's share: starting from 300 after Init(3, 100), three calls
                // give 200, 100 and 0, and the last one breaks the shield.
                DoShieldDamage(-1 * healthByGenerator);
            }
        }
    }
}
