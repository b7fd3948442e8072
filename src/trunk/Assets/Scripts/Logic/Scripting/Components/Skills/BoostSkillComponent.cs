/*
 * Spawns a boost ward and its zone indicator once at injection, then on each activation places the
 * ward on the skill owner and hands it the skill data. FollowOwner and TransfertSkill reparent
 * both objects so they move with the current owner.
 */
using UnityEngine;
using Zenject;
using Zendenor.GamePlay.Components.Detection;
using Zendenor;

namespace BriroTia
{
    public class BoostSkillComponent : BaseSkillComponent
    {

        [Inject]
        private DiContainer container;

        public BoostWard boostWard;
        public BoostZoneIndicator boostZoneIndicatorProto;

        private BoostWard boost;


        [Inject]
        private void InitByInject()
        {
            // The prototype field is replaced by the spawned instance. Instantiating through the
            // container gives the prefabs their own injections, and both stay hidden until
            // activation.
            this.boostZoneIndicatorProto = container.InstantiatePrefabForComponent<BoostZoneIndicator>(boostZoneIndicatorProto);
            this.boostZoneIndicatorProto.Construct();
            this.boost = this.container.InstantiatePrefabForComponent<BoostWard>(this.boostWard);

            this.boostZoneIndicatorProto.gameObject.SetActive(false);
            this.boost.gameObject.SetActive(false);
        }


        protected override void InitSkillComponent()
        {
            var detector = GetComponent<IDetectorComponent>();
            if (detector != null)
            {
                detector.TagFilter.AddFilterByNames(SkillVO.DetectionTags);
            }

            var detectable = GetComponent<IDetectableComponent>();
            if (detectable != null)
            {
                detectable.TagList.AddTagByNames(SkillVO.DetectableTags);
            }
        }

        protected override void AcivateSkillComponent()
        {
            this.boost.transform.position = SkillOwner.position;
            this.boost.gameObject.SetActive(true);
            // Init receives the same indicator instance and the owner on every activation, so the
            // ward and indicator are reused rather than respawned.
            this.boost.Init(this.SkillVO, this.SkillLevelVO, this.boostZoneIndicatorProto, this.SkillOwner);
        }

        protected override void FollowOwner()
        {
            this.boost.transform.SetParent(this.SkillOwner, false);
            this.boostZoneIndicatorProto.transform.SetParent(this.SkillOwner, false);
        }

        protected override void TransfertSkill(Transform owner)
        {
            if (this.boost != null && this.boost.gameObject.activeSelf)
            {
                // Only an active ward moves to a new owner. It keeps its world position when
                // reparented and is then snapped to the owner, while the indicator keeps its local
                // offset.
                this.boost.transform.SetParent(owner);
                this.boostZoneIndicatorProto.transform.SetParent(owner, false);
                this.boost.transform.position = owner.transform.position;
            }
        }
    }
}
