/*
 * Creates a timed zone that changes the movement speed and attack rate of units inside it. Init
 * sets the detection range to the skill range, builds one speed Alter and one rate Alter from the
 * level stats, shows the range indicator and schedules RemoveBoost after the skill duration. Units
 * entering get both alters and a skill visual effect, and units leaving lose them and have that
 * effect stopped. When cast from a defensive unit, that unit's destruction also ends the boost
 * early, and OnDestroy drops that subscription.
 */
using Zendenor.GamePlay.Components.Detection;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace BriroTia
{
    public class BoostWard : MonoBehaviour
    {
        [SerializeField] private ParticleScaler particleScaler;

        /// <summary>
        /// Maps each unit in the zone to the effect started on its entry, so exit can stop that
        /// same instance.
        /// </summary>
        private IDictionary<Zendenor.GamePlay.Components.Detection.IDetectableComponent, IVisualEffect> visualEffectDictionary = new Dictionary<Zendenor.GamePlay.Components.Detection.IDetectableComponent, IVisualEffect>();
        private Zendenor.GamePlay.Components.Detection.IDetectorComponent detectionComponent;
        private SkillVO skillVO;
        private SkillLevelVO skillLevelVO;
        private BoostZoneIndicator boostZoneIndicator;
        /// <summary>
        /// The same two Alter instances are added to every entering unit, and the same ones are
        /// passed back on exit.
        /// </summary>
        private Zendenor.Alter rateAlter;
        private Zendenor.Alter speedAlter;
        private Zendenor.IDefensiveComponent owner;

        public void Init(SkillVO skillVO, SkillLevelVO skillLevelVO, BoostZoneIndicator indicator, Transform parent)
        {
            this.skillVO = skillVO;
            this.skillLevelVO = skillLevelVO;
            this.detectionComponent = this.GetComponent<Zendenor.GamePlay.Components.Detection.IDetectorComponent>();

            // Scheduled before any other setup, so the zone's lifetime is counted from Init.
            this.Invoke("RemoveBoost", this.skillLevelVO.SkillDuration);

            if (this.detectionComponent != null)
            {
                this.detectionComponent.SetDetectionRange(0, new Zendenor.GamePlay.Components.Detection.DetectionRange(0f, this.skillLevelVO.SkillRange));
                this.detectionComponent.OnDetectionRangeEnter += this.DetectionComponent_OnDetectionRangeEnter;
                this.detectionComponent.OnDetectionRangeExit += this.DetectionComponent_OnDetectionRangeExit;
                this.detectionComponent.TagFilter.AddFilterByNames(skillVO.DetectionTags);
            }

            // AttackSpeed -20 gives AddPercent 20 on AttackRate and 15 gives RemovePercent 15;
            // movement speed uses the opposite mapping, so Speed 10 gives AddPercent 10 and -10
            // gives RemovePercent 10.
            if (skillLevelVO.SkillStats.AttackSpeed < 0)
            {
                this.rateAlter = new Zendenor.Alter(Zendenor.AlterProperty.AttackRate, -1, 0, Zendenor.AlterOperator.AddPercent, Mathf.Abs(skillLevelVO.SkillStats.AttackSpeed));
            }
            else
            {
                this.rateAlter = new Zendenor.Alter(Zendenor.AlterProperty.AttackRate, -1, 0, Zendenor.AlterOperator.RemovePercent, skillLevelVO.SkillStats.AttackSpeed);
            }
            if (skillLevelVO.SkillStats.Speed < 0)
            {
                this.speedAlter = new Zendenor.Alter(Zendenor.AlterProperty.MovementSpeed, -1, 0, Zendenor.AlterOperator.RemovePercent, Mathf.Abs(skillLevelVO.SkillStats.Speed));
            }
            else
            {
                this.speedAlter = new Zendenor.Alter(Zendenor.AlterProperty.MovementSpeed, -1, 0, Zendenor.AlterOperator.AddPercent, skillLevelVO.SkillStats.Speed);
            }

            if (this.particleScaler != null)
            {
                this.particleScaler.Scale(this.skillLevelVO.SkillRange);
            }

            UnitAI unitAI = parent.GetComponent<UnitAI>();
            if (unitAI != null && unitAI.IsDefensive)
            {
                Zendenor.IDefensiveComponent defensiveComponent = parent.GetComponent<Zendenor.IDefensiveComponent>();

                if (defensiveComponent != null)
                {
                    this.owner = defensiveComponent;
                    // Removing before adding keeps a repeated Init from subscribing the handler
                    // twice.
                    defensiveComponent.OnDestroyed -= this.DefensiveComponent_OnDestroyed;
                    defensiveComponent.OnDestroyed += this.DefensiveComponent_OnDestroyed;
                }
            }

            this.boostZoneIndicator = indicator;
            this.boostZoneIndicator.SetRange(this.skillLevelVO.SkillRange);
            // Placed one unit above the zone once here; it is not moved again afterwards.
            this.boostZoneIndicator.transform.position = this.gameObject.transform.position + Vector3.up;
            this.boostZoneIndicator.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs from the scheduled Invoke or when the owning defensive unit is destroyed.
        /// </summary>
        private void RemoveBoost()
        {
            this.gameObject.SetActive(false);
            this.boostZoneIndicator.gameObject.SetActive(false);
            this.detectionComponent.OnDetectionRangeEnter -= this.DetectionComponent_OnDetectionRangeEnter;
            this.detectionComponent.OnDetectionRangeExit -= this.DetectionComponent_OnDetectionRangeExit;
        }

        private void DetectionComponent_OnDetectionRangeExit(object sender, Zendenor.GamePlay.Components.Detection.DetectorComponentEventArgs e)
        {
            Zendenor.IMovementComponent movementComponent = e.DetectableComponent.gameObject.GetComponent<Zendenor.IMovementComponent>();
            if (movementComponent != null)
            {
                movementComponent.RemoveAlter(this.speedAlter);
            }

            Zendenor.IOffensiveComponent offensiveComponent = e.DetectableComponent.gameObject.GetComponent<Zendenor.IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.RemoveAlter(this.rateAlter);
            }

            // Units with no recorded effect still lose both alters above.
            if (visualEffectDictionary.ContainsKey(e.DetectableComponent))
            {
                visualEffectDictionary[e.DetectableComponent].Stop();
                visualEffectDictionary.Remove(e.DetectableComponent);
            }
        }

        private void DetectionComponent_OnDetectionRangeEnter(object sender, Zendenor.GamePlay.Components.Detection.DetectorComponentEventArgs e)
        {
            Zendenor.IMovementComponent movementComponent = e.DetectableComponent.gameObject.GetComponent<Zendenor.IMovementComponent>();
            if (movementComponent != null)
            {
                movementComponent.AddAlter(this.speedAlter);
            }

            Zendenor.IOffensiveComponent offensiveComponent = e.DetectableComponent.gameObject.GetComponent<Zendenor.IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.AddAlter(this.rateAlter);
            }

            EffectComponent effectComponent = e.DetectableComponent.gameObject.GetComponent<EffectComponent>();
            // The entering unit is expected to have an EffectComponent; the skill's effect is
            // registered on the unit's own transform before it is played.
            effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied,
                                                                    skillVO.OnSkillEffectId,
                                                                    true,
                                                                    effectComponent.transform,
                                                                    true,
                                                                    true);
            IVisualEffect visualId = effectComponent.PlayEffect(VisualEffectActions.OnSkillEffectApplied);

            // A unit already in the dictionary keeps its first entry, so entering again without an
            // exit does not replace the stored effect.
            if (visualEffectDictionary != null && !visualEffectDictionary.ContainsKey(e.DetectableComponent))
            {
                visualEffectDictionary.Add(e.DetectableComponent, visualId);
            }
        }

        private void DefensiveComponent_OnDestroyed(object sender, EventArgs e)
        {
            this.RemoveBoost();
        }

        /// <summary>
        /// Unsubscribes from the owner so its later destruction does not call back into this
        /// destroyed ward.
        /// </summary>
        private void OnDestroy()
        {
            if (this.owner != null)
            {
                this.owner.OnDestroyed -= this.DefensiveComponent_OnDestroyed;
            }
        }
    }
}
