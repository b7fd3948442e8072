/*
 * Temporarily multiplies a target's attack rate and restores it after a delay, raising an event
 * when the boost starts and when it ends.
 */
using UnityEngine;

using Zendenor;
using System;

namespace BriroTia
{
    public class AttackSpeedValueAlterComponent : BriroTiaBaseItemComponent, IAlterComponent
    {
        public float duration = 3f;
        public float attackSpeedAlterMultiplier = 2f;
        
        private float oldAttackSpeedValue;

        public event EventHandler OnAlterActivated;
        public event EventHandler OnAlterDeactivated;

        public GameObject Target { get; set; }

        public void Alter()
        {
            if (IsActive)
            {
                var offensiveComponent = Target.GetComponent<IOffensiveComponent>();
                if (offensiveComponent != null)
                {
                    // The rate before boosting is kept for Stop; with the defaults a rate of 1.5
                    // becomes 3 for 3 seconds.
                    oldAttackSpeedValue = offensiveComponent.Rate;
                    offensiveComponent.Rate *= attackSpeedAlterMultiplier;

                    if (OnAlterActivated != null)
                        OnAlterActivated(gameObject, EventArgs.Empty);

                    // Unity calls Stop by name after duration seconds.
                    Invoke("Stop", duration);
                }
            }
        }

        public void Stop()
        {
            // Restoring the rate and raising the deactivated event happen only while the item is
            // still active.
            if (IsActive)
            {
                Target.GetComponent<IOffensiveComponent>().Rate = oldAttackSpeedValue;

                if (OnAlterDeactivated != null)
                    OnAlterDeactivated(gameObject, EventArgs.Empty);
            }
        }
    }
}
