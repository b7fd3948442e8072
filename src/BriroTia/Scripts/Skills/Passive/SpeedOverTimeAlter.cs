/*
 * Init builds one MovementSpeed alter that removes the given percentage, and looks up the target's
 * movement component. The same alter instance is added once and removed in Stop, and isSlowed
 * keeps it from stacking. The timer is scheduled with Invoke by method name, so renaming Stop
 * would silently break the expiry.
 */
using UnityEngine;
using Zendenor;

namespace BriroTia
{
    /** Slows its target's movement by a percentage for a while; hit again, the slow lasts longer **/
    public class SpeedOverTimeAlter : BriroTiaBaseItemComponent, IAlterComponent
    {
        private float duration;
        private IAlter alter;
        private BaseMovementComponent movementComponent;
        private bool isSlowed;

        public GameObject Target { get; set; }

        public void Init(float duration, float percentage)
        {
            this.duration = duration;
            alter = new Alter(AlterProperty.MovementSpeed, -1, 1, AlterOperator.RemovePercent, percentage);
            movementComponent = Target.GetComponent<BaseMovementComponent>();
        }

        public void Alter()
        {
            if (!IsActive || movementComponent == null)
            {
                return;
            }
            // The pending expiry is cancelled and scheduled again from now. Example: with a
            // duration of 2, hits at 0 and 1.5 end the slow at 3.5.
            CancelInvoke("Stop");
            if (!isSlowed)
            {
                isSlowed = true;
                movementComponent.AddAlter(alter);
            }
            Invoke("Stop", duration);
        }

        public void Stop()
        {
            // Stopping an unslowed target does nothing, so the alter is never removed twice.
            if (!isSlowed)
            {
                return;
            }
            isSlowed = false;
            CancelInvoke("Stop");
            movementComponent.RemoveAlter(alter);
        }
    }
}
