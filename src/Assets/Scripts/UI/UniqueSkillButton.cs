/*
 * Shows one skill's icon, cooldown fill and ready effect, and fires the activation signal when the
 * player clicks a ready skill. Init only delegates to UpdateButton, which stores the skill
 * component that OnClick, Update and both event handlers then read. A SkillReadiness of 0 means
 * the skill is ready. DesactivateFeedBack clears the stored skill and disables the component, so
 * Update stops and the handlers ignore every sender.
 */
using System;
using BattleSignal;
using UnityEngine;
using UnityEngine.UI;
using Zendenor;
using Zenject;

namespace BriroTia
{
    public class UniqueSkillButton : MonoBehaviour
    {
        [Inject]
        private ActivateSkillSignal activateSkillSignal;

        [SerializeField]
        private Image skillIcon;
        [SerializeField]
        private Image coolDownOverlayImage;
        [SerializeField]
        private GameObject readyEffect;
        [SerializeField]
        private Transform skillFeedbackContainer;

        private ISkillComponent skillComponent;

        public void Init(Sprite spellIcon, ISkillComponent skillComponent)
        {
            UpdateButton(spellIcon, skillComponent);
        }

        public void UpdateButton(Sprite spellIcon, ISkillComponent skillComponent)
        {
            this.skillComponent = skillComponent;
            skillIcon.sprite = spellIcon;
            // The ready effect starts lit only when a skill is given and its readiness is already
            // 0; a null skill leaves it off.
            readyEffect.SetActive(skillComponent != null && Mathf.Approximately(skillComponent.SkillReadiness, 0));
        }

        public void OnClick()
        {
            // Only fires while the skill is active and fully ready, so clicks during the cooldown
            // do nothing.
            if (skillComponent != null && skillComponent.IsActive && Mathf.Approximately(skillComponent.SkillReadiness, 0))
            {
                activateSkillSignal.Fire();
            }
        }

        public void UnitSkillComponent_OnSkillActivated(object sender, EventArgs e)
        {
            if (IsCurrentSkill(sender))
            {
                readyEffect.SetActive(false);
            }
        }

        public void UnitSkillComponent_OnSkillCooldownElapsed(object sender, EventArgs e)
        {
            if (IsCurrentSkill(sender))
            {
                readyEffect.SetActive(true);
            }
        }

        public void SetFeedbackSkillParent(Transform newParent)
        {
            skillFeedbackContainer.SetParent(newParent, true);
        }

        public void DesactivateFeedBack()
        {
            skillFeedbackContainer.gameObject.SetActive(false);
            readyEffect.SetActive(false);
            skillComponent = null;
            enabled = false;
        }

        private bool IsCurrentSkill(object sender)
        {
            // A sender that is not a GameObject becomes null, so it matches no skill, and events
            // from other units' skills are ignored.
            return skillComponent != null && sender as GameObject == skillComponent.gameObject;
        }

        private void Update()
        {
            // The Cooldown > 0 test keeps the division below from dividing by zero. Example:
            // readiness 3 of a 6 second cooldown gives a fill of 0.5.
            if (skillComponent != null && skillComponent.Cooldown > 0)
            {
                coolDownOverlayImage.fillAmount = skillComponent.SkillReadiness / skillComponent.Cooldown;
            }
        }
    }
}
