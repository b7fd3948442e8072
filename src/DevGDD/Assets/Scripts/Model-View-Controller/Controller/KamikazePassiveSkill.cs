/*
 * Turns the parent unit into a delayed bomb. Init reads the current level's stats, preloads one
 * pooled case object, hooks the parent's destruction event and sizes this object's detector. When
 * the parent is destroyed, the case object is spawned at this position. Explosion then runs after
 * the level's Timer: it returns the case to the pool and passes this object's offensive component
 * to every target the detector reports in range. Init must run before the parent is destroyed,
 * because the handler and all the stats come from it.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class KamikazePassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        [Inject]
        private DiContainer container;
        [Inject]
        private AudioManager audioManager;
        [Inject]
        private GlobalResourcesManager globalResourcesManager;

        [SerializeField]
        private string sfx;

        private int currentLevel;
        private IOffensiveComponent skillOffensiveComponent;
        private IDefensiveComponent defensiveComponent;
        private IDetectorComponent detectorComponent;
        private IDetectorComponent parentDetectorComponent;
        private EffectComponent effectComponent;
        /// <summary>
        /// Pooled object shown between destruction and explosion; it is taken from the pool in the
        /// destroyed handler and returned in Explosion.
        /// </summary>
        private GameObject explosiveCase;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            this.PassiveSkillVO = passiveSkillVO;
            this.currentLevel = currentLevel;

            this.skillOffensiveComponent = GetComponent<IOffensiveComponent>();
            this.effectComponent = GetComponent<EffectComponent>();
            this.defensiveComponent = GetComponentInParent<IDefensiveComponent>();
            this.detectorComponent = GetComponent<IDetectorComponent>();
            // The search starts from the parent's transform, so this object's own detector is
            // skipped and the nearest detector above it is found. Its tag filter is copied below
            // so the explosion selects the same kinds of targets as the parent.
            this.parentDetectorComponent = transform.parent.GetComponentInParent<IDetectorComponent>();

            // Only one instance is preloaded, and each destruction takes one from the pool.
            globalResourcesManager.PreloadPoolByResourceId(PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.ValueObjectId, 1, container);

            if (defensiveComponent != null)
            {
                defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;
            }

            if (skillOffensiveComponent != null)
            {
                // The slot-0 amount is set to the negated AttackValue, e.g. an AttackValue of 50
                // is stored as -50.
                skillOffensiveComponent.SetAmount(0, -PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.AttackValue);
            }

            // Range, tag filter and effect scale are set only when both detectors exist; otherwise
            // the detector keeps its prefab settings.
            if (detectorComponent != null && parentDetectorComponent != null)
            {
                var distance = PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.Distance;
                if (effectComponent != null)
                    effectComponent.EffectsScale = distance;
                // The range runs from 0 to Distance, e.g. a Distance of 3 covers every detectable
                // object within 3 units.
                detectorComponent.SetDetectionRange(0, new DetectionRange(0, distance));
                detectorComponent.TagFilter.CopyFilter(parentDetectorComponent.TagFilter);
            }
        }

        private void DefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
        {
            this.explosiveCase = globalResourcesManager.GetPooledGameObjectByResourceId(PassiveSkillVO.Levels[this.currentLevel].PassiveSkillStats.ValueObjectId, this.container);
            this.explosiveCase.transform.position = this.transform.position;
            // Invoke finds the method by its string name, so renaming Explosion silently stops the
            // delayed call at runtime.
            this.Invoke("Explosion", PassiveSkillVO.Levels[this.currentLevel].PassiveSkillStats.Timer);
        }

        private void Explosion()
        {
            this.globalResourcesManager.DespawnResource(this.explosiveCase, this.PassiveSkillVO.Levels[this.currentLevel].PassiveSkillStats.ValueObjectId);
            this.audioManager.PlaySound(this.sfx);
            // Targets are gathered when the explosion fires, not when the parent is destroyed, so
            // anything that enters the range during the Timer delay is hit.
            var receivers = this.detectorComponent.InRange();

            for (int i = 0; i < receivers.Count; i++)
            {
                receivers[i].gameObject.GetComponent<IDefensiveComponent>().Receive(skillOffensiveComponent);
            }

            if (this.effectComponent != null)
            {
                this.effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, this.PassiveSkillVO.OnPassiveSkillEffectId);
                this.effectComponent.PlayEffect(VisualEffectActions.OnSkillEffectApplied);
            }
        }
    }
}
