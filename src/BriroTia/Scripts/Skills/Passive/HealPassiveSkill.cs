/*
 * Heals the unit by a share of its maximum each time the parent's attack lands. Init registers the
 * heal visual effect on this object and subscribes to the parent's emission-received event. It
 * also sets this skill's offensive amount to Percentage times the defensive maximum. Each landed
 * hit then lets the defensive component receive that amount while it is below maximum, and plays
 * the effect.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
    public class HealPassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        private IOffensiveComponent offensiveComponent;
        private IOffensiveComponent skillOffensiveComponent;
        private IDefensiveComponent defensiveComponent;
        private EffectComponent effectComponent;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;

            this.offensiveComponent = this.transform.parent.GetComponent<IOffensiveComponent>();
            this.skillOffensiveComponent = this.GetComponent<IOffensiveComponent>();
            this.defensiveComponent = this.GetComponent<IDefensiveComponent>();
            this.effectComponent = this.GetComponent<EffectComponent>();

            if (this.effectComponent != null)
            {
                effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied,
                                                                    PassiveSkillVO.OnPassiveSkillEffectId,
                                                                    true,
                                                                    null,
                                                                    true,
                                                                    true);
            }
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
            }
            // Replaces the value fetched above; GetComponentInParent checks this object first and
            // then its ancestors.
            defensiveComponent = this.GetComponentInParent<IDefensiveComponent>();
            if (skillOffensiveComponent != null && defensiveComponent != null)
            {
                // Computed once here: Percentage 0.1 with a maximum of 500 gives 50 per hit, and
                // later changes to the maximum do not change it.
                skillOffensiveComponent.SetAmount(0, PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.Percentage * defensiveComponent.MaximumAmount);
            }
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, System.EventArgs e)
        {
            // A unit already at its maximum receives nothing and plays no effect.
            if (defensiveComponent != null && defensiveComponent.Amount < defensiveComponent.MaximumAmount)
            {
                defensiveComponent.Receive(skillOffensiveComponent);
                if (this.effectComponent != null)
                {
                    effectComponent.PlayEffect(VisualEffectActions.OnSkillEffectApplied);
                }
            }
        }
    }
}
