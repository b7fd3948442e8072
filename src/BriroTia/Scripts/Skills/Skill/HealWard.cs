/*
 * Creates a timed zone that heals units inside it at a fixed interval. Init sets the detection
 * range and rebuilds the tag filter. It sets the heal amount from the level's Health stat, reads
 * the interval from the level's Timer and schedules RemoveHeal after the skill duration. Update
 * then moves the range indicator with the zone. Each time the interval elapses, it heals every
 * unit in range that is neither tagged TAG2 nor at full health.
 */
using Zendenor.GamePlay.Components.Detection;
using GameSparks.Core;
using UniRx;
using UnityEngine;

namespace BriroTia
{
    public class HealWard : MonoBehaviour
    {
        [SerializeField]
        private ParticleScaler particleScaler;

        private Zendenor.GamePlay.Components.Detection.IDetectorComponent detectionComponent;
        private Zendenor.IOffensiveComponent offensiveComponent;
        private SkillVO skillVO;
        private SkillLevelVO skillLevelVO;
        private HealZoneIndicator healZoneIndicator;

        /// <summary>
        /// Seconds accumulated since the last heal, compared against the interval in Update.
        /// </summary>
        private float timerBetweenHeal = 0f;
        /// <summary>
        /// Default only until Init replaces it with the level's Timer.
        /// </summary>
        private float timeBetweenHeal = 3f;

        public void Init(SkillVO skillVO, SkillLevelVO skillLevelVO, HealZoneIndicator indicator)
        {
            this.skillVO = skillVO;
            this.skillLevelVO = skillLevelVO;
            this.detectionComponent = this.GetComponent<Zendenor.GamePlay.Components.Detection.IDetectorComponent>();
            this.offensiveComponent = this.GetComponent<Zendenor.IOffensiveComponent>();

            this.Invoke("RemoveHeal", this.skillLevelVO.SkillDuration);
            this.timeBetweenHeal = skillLevelVO.SkillStats.Timer;

            if (this.detectionComponent != null)
            {

                this.detectionComponent.SetDetectionRange(0, new DetectionRange(0f, this.skillLevelVO.SkillRange));
                // Cleared first so only the skill's detection tags remain.
                this.detectionComponent.TagFilter.Clear();
                this.detectionComponent.TagFilter.AddFilterByNames(skillVO.DetectionTags);
            }

            if (this.offensiveComponent != null)
            {
                this.offensiveComponent.SetAmount(0, this.skillLevelVO.SkillStats.Health);
            }

            if (this.particleScaler != null)
            {
                this.particleScaler.Scale(this.skillLevelVO.SkillRange);
            }

            this.healZoneIndicator = indicator;
            this.healZoneIndicator.SetRange(this.skillLevelVO.SkillRange);
            this.healZoneIndicator.gameObject.SetActive(true);
        }

        private void Update()
        {
            // Follows the zone every frame, one unit above it.
            this.healZoneIndicator.transform.position = this.gameObject.transform.position + Vector3.up;

            this.timerBetweenHeal += Time.deltaTime;
            if (timerBetweenHeal >= timeBetweenHeal)
            {
                // Reset to zero rather than reduced by the interval, so any overshoot is dropped:
                // with a 2 s interval and a frame reaching 2.03 s, the next heal waits a full 2 s
                // from that frame.
                timerBetweenHeal = 0f;
                var detectables = this.detectionComponent.InRange(0, true);

                for (int i = 0; i < detectables.Count; i++)
                {
                    if (detectables[i].TagList.HasTag(Zendenor.InternalTag.TAG2))
                        continue;

                    Zendenor.IDefensiveComponent defensivecomponent = detectables[i].gameObject.GetComponent<Zendenor.IDefensiveComponent>();
                    // Full-health units are skipped, so they neither receive the heal nor show the
                    // effect.
                    if (defensivecomponent.Amount == defensivecomponent.MaximumAmount)
                        continue;

                    defensivecomponent.Receive(this.offensiveComponent);

                    EffectComponent effectComponent = defensivecomponent.gameObject.GetComponent<EffectComponent>();

                    if (effectComponent != null)
                    {
                        effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied,
                                                                                 this.skillVO.OnSkillEffectId,
                                                                                 true,
                                                                                  effectComponent.transform,
                                                                                  true,
                                                                                  true);
                        effectComponent.PlayEffect(VisualEffectActions.OnSkillEffectApplied);
                    }

                }
            }
        }

        private void RemoveHeal()
        {
            // Deactivating the object also stops Update, so no further heals occur.
            this.gameObject.SetActive(false);
            this.healZoneIndicator.gameObject.SetActive(false);
            // Cancels any pending scheduled call of RemoveHeal.
            this.CancelInvoke("RemoveHeal");
        }

    }
}
