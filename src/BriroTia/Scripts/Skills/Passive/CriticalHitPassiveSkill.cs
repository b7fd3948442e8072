/*
 * Turns every nbHit-th shot of the parent unit into a critical. Each emission advances a counter.
 * The shot before the critical flags the next projectile to carry an extra attack effect. The
 * critical shot plays the skill effect and a sound, and shifts the parent's amount at index 0 by
 * the level's AttackValue; the following shot undoes that shift and restarts the count. The
 * emission-received handler applies the projectile effect swap and shows the localized floating
 * text, and Init must run first because it caches the parent's components and subscribes both
 * handlers.
 */
using Zendenor;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine.EventSystems;
using Zenject;
using BattleSignal;

namespace BriroTia
{
    public class CriticalHitPassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public GameObject Target { get; private set; }
        public PassiveSkillsVO PassiveSkillVO { get; private set; }
        [SerializeField] private string sfxOnTrigger;

        private Transform skillAnchor;
        private IOffensiveComponent offensiveComponent;
        private EffectComponent effectComponent;
        private int currentLevel;
        /// <summary>
        /// Shots counted in the current cycle; Init starts it at 0 and the shot after a critical
        /// resets it to 1, so that shot counts as the first of the next cycle.
        /// </summary>
        private int nbGunShotSinceLastCritical;
        private int originalAttackEffectId;
        private int originalProjectileAttackEffectId;
        private IAISharedInformations datas;
        private ProjectileStatsVO projectileStatsVO;
        private Vector3 size = Vector3.one * 1.5f;
        /// <summary>
        /// Set by the shot just before a critical and consumed by the next emission-received event,
        /// which then gives the projectile the extra attack effect.
        /// </summary>
        private bool doCriticalFeedbackOnNextShot = false;
        private bool doDisplayCritical = false;
        /// <summary>
        /// Cycle length from the level stats: with 3, shot 2 sets the feedback flag, shot 3 is the
        /// critical, and shot 4 restores the original state and counts as 1.
        /// </summary>
        private int nbHit;

        [Inject] private AudioManager audioManager;
        [Inject] private FloatingTextSignal floatingTextSignal;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;
            this.currentLevel = currentLevel;

            datas = this.transform.parent.GetComponent<IAISharedInformations>();
            nbGunShotSinceLastCritical = 0;
            nbHit = PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.HitAmount;

            // Without shared unit information nothing is cached or subscribed, so the skill stays
            // inactive.
            if(datas != null)
            {
                projectileStatsVO = datas.GetProjectileStatsVO();
                doCriticalFeedbackOnNextShot = false;

                Transform parrentAnchor = datas.EffectAnchor;
                // Falls back to the parent's transform when the unit gives no effect anchor.
                skillAnchor = parrentAnchor == null ? this.transform.parent : parrentAnchor;
                // The original effect ids are kept so the non-critical path can put them back
                // after a critical.
                originalAttackEffectId = datas.OnAttackEffectId;
                originalProjectileAttackEffectId = projectileStatsVO.Projectile.OnAttackEffectId;

                offensiveComponent = this.transform.parent.GetComponent<IOffensiveComponent>();
                effectComponent = this.transform.parent.GetComponent<EffectComponent>();
                if (offensiveComponent != null)
                {
                    offensiveComponent.OnEmission += OffensiveComponent_OnEmission;
                    offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
                }
            }           
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            // Swaps in the first additional effect id for this one event; the else branch restores
            // the original id on every later event.
            if (doCriticalFeedbackOnNextShot)
            {
                doCriticalFeedbackOnNextShot = false;
                datas.GetProjectileStatsVO().Projectile.OnAttackEffectId = PassiveSkillVO.OnPassiveSkillAdditionalEffectId[0];
            }
            else
            {
                projectileStatsVO.Projectile.OnAttackEffectId = originalProjectileAttackEffectId;
            }

            // The text is shown over the emitter's current target; the flag is cleared even when
            // there is no emitter or target, so a missed display is not retried.
            if (doDisplayCritical)
            {
                IEmitterComponent emitter = sender as IEmitterComponent;
                if (emitter != null && emitter.Target != null)
                {
                    floatingTextSignal.Fire(emitter.Target.gameObject.transform, 
                                             "RC_GENERAL_UI_017".ToLocalizedString(),
                                             new Color32(201, 77, 255, 255),
                                             size);
                }

                doDisplayCritical = false;
            }
        }

        private void OffensiveComponent_OnEmission(object sender, EventArgs e)
        {
            nbGunShotSinceLastCritical++;

            // Trace with nbHit 3: counts run 1 to 3, count 2 arms the feedback and count 3 is the
            // critical.
            if(nbGunShotSinceLastCritical == nbHit - 1)
            {
                doCriticalFeedbackOnNextShot = true;
            }
            else if (nbGunShotSinceLastCritical == nbHit)
            {
                if (effectComponent != null)
                {
                    effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttack,
                                                                        PassiveSkillVO.OnPassiveSkillEffectId,
                                                                        skillAnchor,
                                                                        null,
                                                                        false,
                                                                        true);
                }
                doDisplayCritical = true;
                audioManager.PlaySound(sfxOnTrigger);
                // Subtracting AttackValue here and adding it back on the next shot leaves the
                // amount unchanged over a full cycle.
                offensiveComponent.SetAmount(0, offensiveComponent.GetAmount(0) - PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.AttackValue);
            }
            else if (nbGunShotSinceLastCritical > nbHit)
            {
                if (effectComponent != null)
                {
                    effectComponent.AddOrUpdateEffect(VisualEffectActions.OnAttack,
                                                                       originalAttackEffectId,
                                                                       skillAnchor,
                                                                       null,
                                                                       false,
                                                                       true);
                }
                // Reset to 1 rather than 0 because this shot is already the first of the new
                // cycle.
                nbGunShotSinceLastCritical = 1;
                offensiveComponent.SetAmount(0, offensiveComponent.GetAmount(0) + PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.AttackValue);
            }
        }
    }

}
