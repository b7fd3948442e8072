/*
 * Keeps one electric projectile, spawned at injection. On each activation it shows the projectile
 * and configures it from the skill's detection tags and level stats.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Zendenor.GamePlay.Components.Detection;
using Zendenor;

namespace BriroTia
{
    public class ChainAttackSkillComponent : BaseSkillComponent
    {

        [Inject]
        private DiContainer container;

        [Inject]
        private VisualEffectManager visualEffectManager;

        public ElectricProjectile electricProjectile;

        [Inject]
        private void InitByInject()
        {
            // The prefab reference is replaced by the container-built instance, which stays hidden
            // until the skill activates.
            this.electricProjectile = container.InstantiatePrefabForComponent<ElectricProjectile>(this.electricProjectile);
            this.electricProjectile.gameObject.SetActive(false);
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

            this.electricProjectile.gameObject.SetActive(true);

            // Detection tag names become a TagFilter, so the projectile looks for the same tags
            // the skill detects.
            var tagList = TagManager.ConvertTagListNameToTag(SkillVO.DetectionTags);
            var filter = new TagFilter(tagList);

            var proto = new ProjectileVO(0, 0, 0, -1, -1, SkillVO.OnSkillEffectId, -1);
            // Range is passed both as the list [0, SkillRange] and on its own. SkillDuration is
            // truncated to an int, so 2.9 becomes 2, and OnAdditionalSkillEffectId needs at least
            // two entries.
            electricProjectile.InitComponents(proto, AttackType.Default, 0.01f, 0.01f, SkillLevelVO.SkillStats.AOEMultiplier, SkillLevelVO.SkillStats.Speed, new List<float>() { 0, SkillLevelVO.SkillRange }, 1, 0, filter, this.SkillOwner, SkillLevelVO.SkillRange, (int)SkillLevelVO.SkillDuration, SkillVO.OnAdditionalSkillEffectId[0], SkillVO.OnAdditionalSkillEffectId[1], SkillLevelVO.SkillStats.Timer);



        }
    }
}
