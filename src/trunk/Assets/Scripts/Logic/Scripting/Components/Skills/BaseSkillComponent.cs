/*
 * Skill component that Init binds to an owner and its skill data. If the skill follows its owner,
 * Init also parents it under the owner. If the skill can be transferred, each hero switch moves it
 * to the new hero while it is active. Subclasses supply activation and may override placement,
 * following, transfer and deactivation. By default, deactivation stops an IEmitterComponent on the
 * same object.
 */
using BattleSignal;
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia
{
    // Base of the skill instances: placed at (or under, if it follows it) its owner, and handed on to the newly selected hero if the skill is transferred.
    public abstract class BaseSkillComponent : MonoBehaviour, IAISkillComponent
    {
        [Inject]
        private HeroSwitchedSignal heroSwitchedSignal;

        public Transform SkillOwner { get; private set; }
        public SkillVO SkillVO { get; private set; }
        public SkillLevelVO SkillLevelVO { get; private set; }

        public void Init(Transform owner, SkillVO skillVO, SkillLevelVO skillLevelVO)
        {
            SkillOwner = owner;
            SkillVO = skillVO;
            SkillLevelVO = skillLevelVO;
            InitSkillComponent();
            if (SkillVO.FollowParent)
            {
                FollowOwner();
            }
            if (heroSwitchedSignal != null && SkillVO.DoTransfertSkill)
            {
                heroSwitchedSignal -= OnHeroSwitched;
                heroSwitchedSignal += OnHeroSwitched;
            }
        }

        public void ActivateSkill()
        {
            AcivateSkillComponent();
        }

        public void DesactivateSkill()
        {
            DesactivateSkillComponent();
        }

        protected virtual void InitSkillComponent()
        {
            transform.position = SkillOwner.position;
        }

        protected abstract void AcivateSkillComponent();

        protected virtual void DesactivateSkillComponent()
        {
            IEmitterComponent emitter = GetComponent<IEmitterComponent>();
            if (emitter != null)
            {
                emitter.Stop();
            }
        }

        protected virtual void FollowOwner()
        {
            // With worldPositionStays false, the local position, rotation and scale are kept as
            // they were, so the world position set in InitSkillComponent is not kept.
            transform.SetParent(SkillOwner, false);
        }

        protected virtual void TransfertSkill(Transform owner)
        {
            // This keeps the world position, and the next line then moves the skill onto the new
            // owner.
            transform.SetParent(owner);
            transform.position = owner.position;
        }

        private void OnHeroSwitched(Component hero)
        {
            // Inactive skill objects and null heroes are ignored, so such a skill stays with its
            // old owner.
            if (gameObject.activeInHierarchy && hero != null)
            {
                SkillOwner = hero.transform;
                TransfertSkill(SkillOwner);
            }
        }

        protected virtual void OnDestroy()
        {
            // Init only subscribes when the signal was injected, so the same check guards the
            // removal.
            if (heroSwitchedSignal != null)
            {
                heroSwitchedSignal -= OnHeroSwitched;
            }
        }
    }
}
