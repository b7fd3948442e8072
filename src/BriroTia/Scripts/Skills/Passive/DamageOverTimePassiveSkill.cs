/*
 * Applies damage over time to the target of each shot the parent unit lands. The hit adds or
 * reuses an OverTimeDamageSkill component on that target and feeds it this skill's own offensive
 * component. It also refreshes the component with the shooter's position and shows a floating
 * text. The damage amount is set once in Init, as the negated AttackValue of the current level.
 */
using Zendenor;
using BattleSignal;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class DamageOverTimePassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        private int currentLevel;
        private Zendenor.IOffensiveComponent offensiveComponent;
        private Zendenor.IOffensiveComponent skillOffensiveComponent;
        private Vector3 size = Vector3.one * 1.5f;

        [Inject] private FloatingTextSignal floatingTextSignal;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;
            this.currentLevel = currentLevel;

            offensiveComponent = this.transform.parent.GetComponent<IOffensiveComponent>();
            skillOffensiveComponent = this.GetComponent<IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
            }
            if (skillOffensiveComponent != null)
            {
                // The skill's own offensive component carries the tick amount, stored as the
                // negated AttackValue.
                skillOffensiveComponent.SetAmount(0, -PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.AttackValue);
            }
        }

        private void OffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            if (e != null && e.Emitter != null && e.Emitter.Target != null)
            {
                GameObject target = e.Emitter.Target.gameObject;
                if (target != null)
                {
                    OverTimeDamageSkill damageSkill = target.GetComponent<OverTimeDamageSkill>();

                    // Only the first hit on a target initializes the component with duration, tick
                    // timer, amount source and effect id; later hits reuse it with the settings of
                    // that first hit.
                    if (damageSkill == null)
                    {
                        damageSkill = target.AddComponent<OverTimeDamageSkill>();
                        damageSkill.Target = target;
                        damageSkill.Init(PassiveSkillVO.Levels[currentLevel].Duration,
                                            PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.Timer,
                                            skillOffensiveComponent,
                                            PassiveSkillVO.OnPassiveSkillEffectId);
                    }

                    // Every hit, first or repeated, updates the recorded shooter position and
                    // calls Alter on the component; the sender is used as an IEmitterComponent
                    // here.
                    damageSkill.positionUnit = (sender as IEmitterComponent).gameObject.transform.position;
                    damageSkill.Alter();

                    floatingTextSignal.Fire(target.gameObject.transform, "RC_GENERAL_UI_019".ToLocalizedString(), new Color32(255, 143, 0, 255), size);
                }
            }
        }
    }
}
