/*
 * Target must be set before Init, which reads the target's defensive and effect components and
 * registers the continuous burn effect. After that, Alter starts or refreshes the burn, Update
 * ticks the damage, and Stop ends it and stops the visual. A remainingTime above 0 means the
 * target is burning; every method uses that as its only burning flag.
 */
using UnityEngine;
using Zendenor;

namespace BriroTia
{
    /** Burns its target: every tick of the burn, the target receives the skill's damage, until the burn's duration has elapsed; hit again, the burn starts over **/
    public class OverTimeDamageSkill : BriroTiaBaseItemComponent, IAlterComponent
    {
        public Vector3 positionUnit;

        private float duration;
        private float timer;
        private float remainingTime;
        private float nextTickTime;
        private IEmitterComponent damageEmitter;
        private IDefensiveComponent defensiveComponent;
        private EffectComponent effectComponent;
        private IVisualEffect visualEffect;

        public GameObject Target { get; set; }

        public void Init(float duration, float timer, IEmitterComponent damageEmitter, int effectId)
        {
            this.duration = duration;
            this.timer = timer;
            this.damageEmitter = damageEmitter;
            defensiveComponent = Target.GetComponent<IDefensiveComponent>();
            effectComponent = Target.GetComponent<EffectComponent>();
            if (effectComponent != null)
            {
                // Registering the effect here lets Alter later play it by action alone.
                effectComponent.AddOrUpdateEffect(VisualEffectActions.Continuous, effectId, true, effectComponent.transform);
            }
        }

        public void Alter()
        {
            if (!IsActive || defensiveComponent == null || damageEmitter == null)
            {
                return;
            }
            // A refresh only resets the duration. The tick phase and the running visual carry on,
            // so a re-hit adds no immediate extra tick.
            bool wasBurning = remainingTime > 0;
            remainingTime = duration;
            if (!wasBurning)
            {
                // The first damage comes one full interval after the burn starts. Example: a tick
                // of 1 and a duration of 3 give hits at 1, 2 and 3. The tick is checked before the
                // end, so the hit at 3 still lands.
                nextTickTime = timer;
                if (effectComponent != null)
                {
                    visualEffect = effectComponent.PlayEffect(VisualEffectActions.Continuous);
                }
            }
        }

        public void Stop()
        {
            // Calling Stop on a target that is not burning does nothing.
            if (remainingTime <= 0)
            {
                return;
            }
            remainingTime = 0;
            if (visualEffect != null)
            {
                visualEffect.Stop();
                visualEffect = null;
            }
        }

        private void Update()
        {
            if (remainingTime <= 0)
            {
                return;
            }
            // A target with no Amount left ends the burn without any further damage.
            if (defensiveComponent.Amount <= 0)
            {
                Stop();
                return;
            }
            remainingTime -= Time.deltaTime;
            nextTickTime -= Time.deltaTime;
            if (nextTickTime <= 0)
            {
                // Adding the interval instead of resetting keeps the leftover time, so ticks do
                // not drift with frame time. At most one tick can happen per frame.
                nextTickTime += timer;
                defensiveComponent.Receive(damageEmitter);
            }
            if (remainingTime <= 0)
            {
                Stop();
            }
        }
    }
}
