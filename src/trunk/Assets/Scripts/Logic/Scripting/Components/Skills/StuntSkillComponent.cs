/*
 * Init must run after Target is set, because it reads the target's EffectComponent. Alter starts a
 * stun or extends it, and Stop ends it. isStunned keeps the FSM event, the hero's alter entry and
 * the floating text to one per stun, while each Alter call restarts the timer for Stop. The FSM is
 * reached only through the target's MonoFSM, with SharedFSMEvents values cast to uint as event
 * ids.
 */
using BattleSignal;
using UnityEngine;
using Zendenor;

namespace BriroTia
{
    /** Stuns its target for a while: its FSM goes to the stun state, which stops it and plays the stun effect, until the stun ends **/
    public class StuntSkillComponent : BriroTiaBaseItemComponent, IAlterComponent
    {
        private static readonly Vector3 floatingTextSize = Vector3.one * 1.5f;

        private float duration;
        private AlterVO alterVO;
        private FloatingTextSignal floatingTextSignal;
        private bool isStunned;

        public GameObject Target { get; set; }

        public void Init(float duration, int stunEffectId, AlterVO alterVO, FloatingTextSignal floatingTextSignal)
        {
            this.duration = duration;
            this.alterVO = alterVO;
            this.floatingTextSignal = floatingTextSignal;
            EffectComponent effectComponent = Target.GetComponent<EffectComponent>();
            if (effectComponent != null)
            {
                effectComponent.AddOrUpdateEffect(VisualEffectActions.Continuous, stunEffectId, true, effectComponent.transform);
            }
        }

        public void Alter()
        {
            IDefensiveComponent defensiveComponent = Target.GetComponent<IDefensiveComponent>();
            // A target whose defensive amount is 0 or less is not stunned, and a timer already
            // running is left as it is.
            if (!IsActive || (defensiveComponent != null && defensiveComponent.Amount <= 0))
            {
                return;
            }
            // Cancelling before Invoke makes a repeated Alter extend the stun: with a 2 s
            // duration, hits at 0 s and 1 s make Stop run at 3 s, not at 2 s.
            CancelInvoke("Stop");
            if (!isStunned)
            {
                isStunned = true;
                SendEvent(SharedFSMEvents.OnStunned);
                UnitAI unitAI = Target.GetComponent<UnitAI>();
                if (alterVO != null && unitAI != null && unitAI.HeroVO != null)
                {
                    // The alter's id is cast straight to AlterType, so Stop removes the same enum
                    // value that is added here.
                    unitAI.HeroVO.CurrentAlters.Add((AlterType)alterVO.Id);
                }
                if (alterVO != null && !string.IsNullOrEmpty(alterVO.FloatingText))
                {
                    floatingTextSignal.Fire(Target.transform, alterVO.FloatingText.ToLocalizedString(), new Color32(255, 230, 0, 255), floatingTextSize);
                }
            }
            Invoke("Stop", duration);
        }

        public void Stop()
        {
            if (!isStunned)
            {
                return;
            }
            isStunned = false;
            CancelInvoke("Stop");
            SendEvent(SharedFSMEvents.OnStunEnded);
            UnitAI unitAI = Target.GetComponent<UnitAI>();
            if (alterVO != null && unitAI != null && unitAI.HeroVO != null)
            {
                unitAI.HeroVO.CurrentAlters.Remove((AlterType)alterVO.Id);
            }
        }

        private void SendEvent(SharedFSMEvents fsmEvent)
        {
            // Without a MonoFSM on the target the event is dropped, but isStunned and the hero's
            // alters still change.
            MonoFSM fsm = Target.GetComponent<MonoFSM>();
            if (fsm != null)
            {
                fsm.SendEvent((uint)fsmEvent);
            }
        }
    }
}
