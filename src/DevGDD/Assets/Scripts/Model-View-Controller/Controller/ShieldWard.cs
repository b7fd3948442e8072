/*
 * Shields the units around this object for a limited time. Init sizes the detector, the detectable
 * collider and the visual from SkillRange, makes this object invincible and schedules
 * RemoveInvincibility after SkillDuration. While the shield is active, objects entering the
 * detection range have their tags swapped to shielded variants, and objects leaving have them
 * swapped back; isDefensive chooses which pair of tags is used. RemoveInvincibility plays the end
 * sound, detaches the handlers, restores the tags of everything still in range and deactivates
 * this object.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class ShieldWard : MonoBehaviour
    {
        [Inject]
        private AudioManager audioManager;

        [SerializeField]
        private string sfxEnd;

        private IDetectorComponent detectionComponent;
        private SphereDetectableComponent detectableComponent;
        private IDefensiveComponent defensiveComponent;
        public Transform shieldVisual;
        public SphereCollider colliderDetector;

        /// <summary>
        /// Chooses the tag pair: true works on TAG1 and TAG5, false works on TAG0 and TAG4.
        /// </summary>
        private bool isDefensive;
        private SkillLevelVO skillLevelVO;

        public void Init(SkillVO skillVO, SkillLevelVO skillLevelVO, bool isDefensive)
        {
            this.skillLevelVO = skillLevelVO;
            this.isDefensive = isDefensive;
            this.detectionComponent = GetComponent<IDetectorComponent>();
            this.detectableComponent = GetComponent<SphereDetectableComponent>();
            this.defensiveComponent = GetComponent<IDefensiveComponent>();
            // This is scheduled before the component checks, so the timeout runs even if no
            // detector is found. Invoke finds the method by its string name, so renaming
            // RemoveInvincibility silently breaks the timeout.
            this.Invoke("RemoveInvincibility", this.skillLevelVO.SkillDuration);

            if (detectionComponent != null)
            {
                this.detectionComponent.SetDetectionRange(0, new DetectionRange(0, this.skillLevelVO.SkillRange));
                detectionComponent.OnDetectionRangeEnter += DetectionComponent_OnDetectionRangeEnter;
                detectionComponent.OnDetectionRangeExit += DetectionComponent_OnDetectionRangeExit;
                // The filter is cleared first so it holds only the skill's DetectionTags and none
                // of the tags the prefab carried.
                this.detectionComponent.TagFilter.Clear();
                this.detectionComponent.TagFilter.AddFilterByNames(skillVO.DetectionTags);
                // Collider radius and detection range both use SkillRange, so physics contacts and
                // range checks cover the same area.
                this.colliderDetector.radius = this.skillLevelVO.SkillRange;
            }

            if (this.detectableComponent != null)
            {
                this.detectableComponent.SphereCollider.radius = this.skillLevelVO.SkillRange;
            }

            if (this.defensiveComponent != null)
            {
                this.defensiveComponent.Invincibility = true;
            }

            // The visual is sized at 2.5 times the range, e.g. a SkillRange of 4 gives a uniform
            // scale of 10.
            this.shieldVisual.localScale = Vector3.one * skillLevelVO.SkillRange * 2.5f;
        }

        private void DefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
        {
            this.RemoveInvincibility();
        }

        private void RemoveInvincibility()
        {
            this.audioManager.PlaySound(this.sfxEnd);
            detectionComponent.OnDetectionRangeEnter -= DetectionComponent_OnDetectionRangeEnter;
            detectionComponent.OnDetectionRangeExit -= DetectionComponent_OnDetectionRangeExit;
            defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
            // The in-range set is copied and the loop walks the copy, so it does not depend on the
            // detector's live collection while tags are being restored.
            var listcomponents = new List<IDetectableComponent>(detectionComponent.InRange());

            foreach (var component in listcomponents)
            {
                RemoveShieldedTag(component.gameObject);
            }
            // Deactivating leaves the object in the scene; another Init call is needed to
            // resubscribe the handlers and reschedule the timeout.
            this.gameObject.SetActive(false);
        }

        private void DetectionComponent_OnDetectionRangeExit(object sender, DetectorComponentEventArgs e)
        {
            RemoveShieldedTag(e.DetectableComponent.gameObject);
        }

        private void DetectionComponent_OnDetectionRangeEnter(object sender, DetectorComponentEventArgs e)
        {
            AddShieldedTag(e.DetectableComponent.gameObject);
        }

        /// <summary>
        /// Tag filters gain the shielded tag beside the normal one, so they match both, while tag
        /// lists have the normal tag replaced. An object without the current mode's normal tag is
        /// left untouched, e.g. in defensive mode an object lacking TAG1.
        /// </summary>
        private void AddShieldedTag(GameObject gameObject)
        {
            var tagComponents = gameObject.GetComponents<ITagFilterComponent>();
            foreach (var component in tagComponents)
            {
                if (isDefensive)
                {
                    if (component.TagFilter.HasTag(InternalTag.TAG1))
                    {
                        component.TagFilter.AddFilter(InternalTag.TAG5);
                    }
                }
                else
                {
                    if (component.TagFilter.HasTag(InternalTag.TAG0))
                    {
                        component.TagFilter.AddFilter(InternalTag.TAG4);
                    }
                }
            }
            var tagComponent = gameObject.GetComponents<ITagComponent>();
            foreach (var component in tagComponent)
            {
                if (isDefensive)
                {
                    if (component.TagList.HasTag(InternalTag.TAG1))
                    {
                        component.TagList.RemoveTag(InternalTag.TAG1);
                        component.TagList.AddTag(InternalTag.TAG5);
                    }
                }
                else
                {
                    if (component.TagList.HasTag(InternalTag.TAG0))
                    {
                        component.TagList.RemoveTag(InternalTag.TAG0);
                        component.TagList.AddTag(InternalTag.TAG4);
                    }
                }
            }
        }

        /// <summary>
        /// Reverses AddShieldedTag. The shielded filter tag is removed whether or not it was ever
        /// added. A tag list is swapped back only if it still holds the shielded tag, so an object
        /// that was never shielded keeps its tag list unchanged.
        /// </summary>
        private void RemoveShieldedTag(GameObject gameObject)
        {
            var tagComponents = gameObject.GetComponents<ITagFilterComponent>();
            foreach (var component in tagComponents)
            {
                if (component != null)
                {
                    if (isDefensive)
                    {
                        component.TagFilter.RemoveFilter(InternalTag.TAG5);
                    }
                    else
                    {
                        component.TagFilter.RemoveFilter(InternalTag.TAG4);
                    }
                }
            }
            var tagComponent = gameObject.GetComponents<ITagComponent>();
            foreach (var component in tagComponent)
            {
                if (component != null)
                {
                    if (isDefensive)
                    {
                        if (component.TagList.HasTag(InternalTag.TAG5))
                        {
                            component.TagList.RemoveTag(InternalTag.TAG5);
                            component.TagList.AddTag(InternalTag.TAG1);
                        }
                    }
                    else
                    {
                        if (component.TagList.HasTag(InternalTag.TAG4))
                        {
                            component.TagList.RemoveTag(InternalTag.TAG4);
                            component.TagList.AddTag(InternalTag.TAG0);
                        }
                    }
                }
            }
        }
    }
}
