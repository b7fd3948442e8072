/*
 * Turns this object's own offensive component into an area attack, sized and powered by the
 * current skill level, and fires it when the skill activates. InitSkillComponent copies the
 * owner's attack amount and the level's multiplier, range and duration. It also sets every
 * detection range to 0..SkillRange and replaces the skill's tag lists. Activation emits, and each
 * receiver reported back through OnEmissionReceived gets the skill's additional visual effect.
 */
using UnityEngine;
using Zendenor.GamePlay.Components.Detection;
using Zendenor;

namespace BriroTia
{
    public class AOESkillComponent : BaseSkillComponent
    {
        public float duration;
        public float attackAlterMultiplier;
        public float attackRange;
        public float attackValue;

        private OffensiveComponent offensiveComponent;

        private AOESkillComponent aoeAlterComponent;

        protected override void InitSkillComponent()
        {
            base.InitSkillComponent();
            // The null guard means the emission handler is subscribed, and the component looked
            // up, only on the first initialization, not again on later calls.
            if (offensiveComponent == null)
            {
                offensiveComponent = GetComponent<OffensiveComponent>();
                this.offensiveComponent.OnEmissionReceived += OffensiveComponent_OnEmissionReceived;
            }

            IAOEEmitterComponent aoEEmitterComponent = GetComponent<BriroTiaAOEEmitter>();
            aoEEmitterComponent.DetectorRangeId = 0;

            // The attack amount comes from slot 0 of the owner's offensive component; if the owner
            // has none, attackValue keeps whatever it held before.
            IOffensiveComponent offComp = SkillOwner.GetComponent<IOffensiveComponent>();
            if (offComp != null)
            {
                attackValue = offComp.GetAmount(0);
            }

            attackAlterMultiplier = SkillLevelVO.SkillStats.AOEMultiplier;
            attackRange = SkillLevelVO.SkillRange;
            duration = SkillLevelVO.SkillDuration;

            // Emitter, amount, multiplier and AOE flag are set together, so the next Emit uses
            // this level's values.
            this.offensiveComponent.AOEEmitter = aoEEmitterComponent;
            this.offensiveComponent.SetAmount(0, attackValue);
            this.offensiveComponent.AOEMultiplier = attackAlterMultiplier;
            this.offensiveComponent.AOE = true;

            var detectorComponent = GetComponent<BriroTiaDetectionComponent>();

            if(detectorComponent != null)
            {
                for (int i = 0; i < detectorComponent.DetectionRanges.Count; i++)
                {
                    detectorComponent.DetectionRanges[i].detectionRange.min = 0;
                    detectorComponent.DetectionRanges[i].detectionRange.max = SkillLevelVO.SkillRange;
                }
            }

            var detector = GetComponent<IDetectorComponent>();
            if (detector != null)
            {
                for (int i = 0; i < detector.DetectionRanges.Count; i++)
                {
                    detector.DetectionRanges[i].detectionRange.min = 0;
                    detector.DetectionRanges[i].detectionRange.max = SkillLevelVO.SkillRange;
                }
                // Slot 0 is set again from attackRange, which equals SkillRange. The tag filter is
                // cleared first so tags from an earlier initialization don't accumulate.
                detector.SetDetectionRange(0, new DetectionRange(0, attackRange));
                detector.TagFilter.Clear();
                detector.TagFilter.AddFilterByNames(SkillVO.DetectionTags);
            }


            var detectable = GetComponent<IDetectableComponent>();
            if (detectable != null)
            {
                detectable.TagList.Clear();
                detectable.TagList.AddTagByNames( SkillVO.DetectableTags );
            }
        }


        protected override void AcivateSkillComponent()
        {
            // The target is this object's own defensive component; the hit receivers arrive later
            // through OffensiveComponent_OnEmissionReceived.
            this.offensiveComponent.Target = this.gameObject.GetComponent<IDefensiveComponent>();
            this.offensiveComponent.Emit();
        }

        void OffensiveComponent_OnEmissionReceived(object sender, OnEmissionReceivedEventArgs e)
        {
            foreach (IDefensiveComponent receiver in e.Receivers)
            {
                var effect = receiver.gameObject.GetComponent<EffectComponent>();
                if (effect != null)
                {
                    // Requires at least one entry in OnAdditionalSkillEffectId; receivers without
                    // an EffectComponent are skipped.
                    effect.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, SkillVO.OnAdditionalSkillEffectId[0]);
                    effect.PlayEffect(VisualEffectActions.OnSkillEffectApplied);
                }
            }
        }
    }
}
