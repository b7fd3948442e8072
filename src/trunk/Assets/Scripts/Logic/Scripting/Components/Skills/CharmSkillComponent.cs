/*
 * Charms every detectable in range of the skill owner and reverses all of it on deactivation.
 * Charming flips the target's allied and enemy tags, moves minions to the opposite controller list
 * with the matching FSM, and shows an effect and floating text. A static registry of all instances
 * makes charming a toggle: a target already held by another instance is released by that instance
 * instead of being charmed again. Three collections track the targets whose tags were inverted,
 * the minions among them and their playing effects. A minion's destruction event reverts just that
 * minion, and enemies arriving through the spawnCharmedEnemy signal take the same path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zenject;
using BattleSignal;
using Zendenor.GamePlay.Components.Detection;
using Zendenor.Heimdall;

namespace BriroTia
{
    public class CharmSkillComponent : BaseSkillComponent
    {
        [Inject]
        private DiContainer container;

        /// <summary>
        /// Every injected instance is registered here and removed in OnDestroy; AddNewCharmedEnemy
        /// scans this list to find a target held by a different charm.
        /// </summary>
        private static List<CharmSkillComponent> allCharmSkillComponents = new List<CharmSkillComponent>();

        [Inject]
        private SpawnCharmedEnemy spawnCharmedEnemy;

        [Inject]
        private MinionsController minionsController;

        [Inject]
        private FloatingTextSignal floatingTextSignal;

        public CharmZoneIndicator charmZoneIndicator;

        [SerializeField]
        private float timeToShowIndicator = 0.5f;

        [SerializeField]
        private FSMData defensiveMinionFSM;
		[SerializeField]
		private FSMData offensiveMinionFSM;

		[SerializeField]
		private ParticleScaler particleScaler;
		[SerializeField]
		private ParticleSystem[] particleSystems;

        private IDetectorComponent detectorComponent;

        /// <summary>
        /// Targets whose tags this instance has inverted; deactivation inverts each one again to
        /// restore it.
        /// </summary>
        private List<IDetectableComponent> detectableComponentList = new List<IDetectableComponent>();

        /// <summary>
        /// Only minions, keyed by their detectable, so they can be moved back between controller
        /// lists and have their destroy handler removed.
        /// </summary>
        private IDictionary<IDetectableComponent, MinionAI> charmedMinions = new Dictionary<IDetectableComponent, MinionAI>();

        /// <summary>
        /// Scale passed to the floating text shown over each charmed target.
        /// </summary>
        private Vector3 size = Vector3.one * 1.5f;

        /// <summary>
        /// Effect played on each charmed target. It is stopped on deactivation, when the target
        /// goes inactive, or when a charmed minion dies.
        /// </summary>
        private IDictionary<IDetectableComponent, IVisualEffect> visualEffectDictionary = new Dictionary<IDetectableComponent, IVisualEffect>();

        [Inject]
        private void InitByInject()
        {
            this.charmZoneIndicator = container.InstantiatePrefabForComponent<CharmZoneIndicator>(charmZoneIndicator);
            this.charmZoneIndicator.Construct();
            this.charmZoneIndicator.gameObject.SetActive(false);

            // Registration and the signal subscription happen once per injected instance and are
            // undone in OnDestroy.
            allCharmSkillComponents.Add(this);


            this.spawnCharmedEnemy += AddCharmedEnemy;
        }

        protected override void InitSkillComponent()
        {
            if (this.charmZoneIndicator != null)
            {
                this.charmZoneIndicator.SetRange(this.SkillLevelVO.SkillRange);
            }

            detectorComponent = GetComponent<IDetectorComponent>();
            if (detectorComponent != null)
            {
                // Detection slot 0 covers 0 to SkillRange, and UpdateTags queries this slot.
                detectorComponent.SetDetectionRange(0, new DetectionRange(0, this.SkillLevelVO.SkillRange));
                detectorComponent.TagFilter.AddFilterByNames(this.SkillVO.DetectionTags);
            }

			if (particleScaler != null)
			{
				particleScaler.Scale(SkillLevelVO.SkillRange);
			}
        }

        protected override void AcivateSkillComponent()
        {
            // The indicator sits 2 units above the owner, and this object moves to the owner so
            // the detector on it measures range from there.
            this.charmZoneIndicator.gameObject.transform.position = this.SkillOwner.transform.position + Vector3.up * 2f;


            this.charmZoneIndicator.gameObject.SetActive(true);
            this.transform.position = this.SkillOwner.transform.position;

			foreach (var particleSytem in particleSystems)
			{
				particleSytem.Play();
			}

			UpdateTags();

            // The indicator is hidden after timeToShowIndicator seconds, 0.5 by default;
            // deactivation cancels this and hides it immediately.
            Invoke("Hide", timeToShowIndicator);
        }

        protected override void DesactivateSkillComponent()
        {
			// Inverting a second time restores each target's original tags; this must run before
			// the lists are cleared below.
			for (int i = 0; i < detectableComponentList.Count; i++)
			{
				var detectableComponent = detectableComponentList[i];
				InvertAllTags(detectableComponent);
			}

            foreach (var minion in this.charmedMinions.Values)
            {
                ReleaseCharmedMinion(minion);
            }

            this.detectableComponentList.Clear();
            this.charmedMinions.Clear();

            foreach (var charmedVisualEffect in this.visualEffectDictionary)
            {
                charmedVisualEffect.Value.Stop();
            }
            this.visualEffectDictionary.Clear();

            CancelInvoke("Hide");

            Hide();
        }

        // Gives a minion this charm holds back its own side: its handler, minion list and FSM
        private void ReleaseCharmedMinion(MinionAI minion)
        {
            // Removing the destroy handler keeps a later death from reverting the minion again.
            // Tags are not touched here; callers invert them separately.
            minion.GetComponent<IDefensiveComponent>().OnDestroyed -= MinionDefensiveComponent_OnDestroyed;

            // IsDefensive is the minion's original side, so it returns to that list and gets that
            // side's FSM.
            if (minion.IsDefensive)
            {
                minionsController.DefensiveMinions.Add(minion);
                minionsController.OffensiveMinions.Remove(minion);
            }
            else
            {
                minionsController.DefensiveMinions.Remove(minion);
                minionsController.OffensiveMinions.Add(minion);
            }

            FSMMonoController minionFSMController = minion.GetComponent<FSMMonoController>();
            minionFSMController.ResetWithNewInitialData(minion.IsDefensive ? defensiveMinionFSM : offensiveMinionFSM );
        }

        private void Hide()
        {
            this.charmZoneIndicator.gameObject.SetActive(false);
        }

        private void Update()
        {
            foreach (var detectableComponentVisualEffect in this.visualEffectDictionary)
            {
                // Entries for inactive targets stay in the dictionary, so their effect is stopped
                // again every frame until deactivation clears it.
                if (!detectableComponentVisualEffect.Key.IsActive)
                {
                    this.visualEffectDictionary[detectableComponentVisualEffect.Key].Stop();
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            allCharmSkillComponents.Remove(this);
            this.spawnCharmedEnemy -= AddCharmedEnemy;
        }

        private void UpdateTags()
        {
            // Queries detection slot 0, the range set in InitSkillComponent.
            var detectableComponentList = detectorComponent.InRange(0, true);

            for (int i = 0; i < detectableComponentList.Count; i++)
            {
                var detectableComponent = detectableComponentList[i];

                var buildingAI = detectableComponent.gameObject.GetComponent<BuildingAI>();
                // Main buildings and any building whose type includes the Wall flag are never
                // charmed. The wall test is bitwise, so combined flag values match too.
                if (buildingAI != null && (buildingAI.BuildingVO.Type == BuildingType.MainBuilding || (buildingAI.BuildingVO.Type & BuildingType.Wall) == BuildingType.Wall))
                    continue;

                AddNewCharmedEnemy(detectableComponent);
            }

            // Swaps every minion now held. A defensive minion leaves DefensiveMinions for
            // OffensiveMinions, and its FSM becomes offensiveMinionFSM if it currently runs
            // defensiveMinionFSM, otherwise defensiveMinionFSM.
            foreach (var charmedMinion in this.charmedMinions.Values)
            {
                if (charmedMinion.IsDefensive)
                {
                    minionsController.DefensiveMinions.Remove(charmedMinion);
                    minionsController.OffensiveMinions.Add(charmedMinion);
                }
                else
                {
                    minionsController.DefensiveMinions.Add(charmedMinion);
                    minionsController.OffensiveMinions.Remove(charmedMinion);
                }

                FSMMonoController minionFSMController = charmedMinion.GetComponent<FSMMonoController>();
                minionFSMController.ResetWithNewInitialData(minionFSMController.FsmData == defensiveMinionFSM ? offensiveMinionFSM : defensiveMinionFSM );
            }
        }

        /// <summary>
        /// Inverse Allies and Ennemies tags for specific components :
        /// Object TagList, Condition TagFilter, Detection TagFilter
        /// </summary>
        private void InvertAllTags(IDetectableComponent detectableComponent)
        {
            // Each inversion is its own reverse, so calling this twice on the same target restores
            // it. The object must carry an IDefensiveComponent, while offensive and detector
            // components are optional.
            RagnaTagList.InvertTags(detectableComponent.TagList);

            var defensiveComponent = detectableComponent.gameObject.GetComponent<IDefensiveComponent>();
            RagnaTagList.InvertTags(defensiveComponent.TagList);

            var offensiveComponent = detectableComponent.gameObject.GetComponent<IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                RagnaTagList.InvertTags(offensiveComponent.TagFilter);
            }

            var detectorComponent = detectableComponent.gameObject.GetComponent<IDetectorComponent>();
            if (detectorComponent != null)
            {
                RagnaTagList.InvertTags(detectorComponent.TagFilter);
            }
        }

        private void AddNewCharmedEnemy(IDetectableComponent detectableComponent)
        {
            var minionAI = detectableComponent.gameObject.GetComponent<MinionAI>();
            var buildingAI = detectableComponent.gameObject.GetComponent<BuildingAI>();

            UnitAI unitAI = null;

            // A target in another instance's list is released by that instance and its tags are
            // flipped back. The method then returns without charming it or showing an effect, so
            // overlapping charms cancel out.
            foreach (var item in allCharmSkillComponents)
            {
                //We look if the detected IDetectableComponent is already charmed by an other CharmItem
                if (item != this && item.detectableComponentList.Contains(detectableComponent))
                {
                    if (minionAI != null)
                    {
                        // Only a minion that other instance actually holds is sent back to its own
                        // side and FSM.
                        if (item.charmedMinions.Remove(detectableComponent))
                        {
                            Debug.Log("Remove signal for : " + detectableComponent.gameObject.name);
                            item.ReleaseCharmedMinion(minionAI);
                        }
                    }

                    item.detectableComponentList.Remove(detectableComponent);
                    InvertAllTags(detectableComponent);
                    Debug.Log("cancel charm for : " + detectableComponent.gameObject.name);
                    return;
                }
            }

            if (minionAI != null)
            {
                InvertAllTags(detectableComponent);

                this.detectableComponentList.Add(detectableComponent);
                // Dictionary.Add throws on a repeated key, so a minion can enter once until
                // deactivation or its death removes it.
                this.charmedMinions.Add(detectableComponent, minionAI);

                var defensiveComponent = minionAI.GetComponent<IDefensiveComponent>();
                if (defensiveComponent != null)
                {
                    // A charmed minion that dies is then reverted and dropped from this instance's
                    // collections.
                    defensiveComponent.OnDestroyed += MinionDefensiveComponent_OnDestroyed;
                }
            }
            else if (buildingAI != null)
            {
                InvertAllTags(detectableComponent);
                this.detectableComponentList.Add(detectableComponent);
            }
            else
            {
                // Anything that is neither minion nor building keeps its tags; if it has a UnitAI,
                // no effect is shown either.
                unitAI = detectableComponent.gameObject.GetComponent<UnitAI>();
            }

            //will show effect anyway
            if (unitAI == null)
            {
                var effectComponent = detectableComponent.gameObject.GetComponent<EffectComponent>();
                effectComponent.AddOrUpdateEffect(VisualEffectActions.OnSkillEffectApplied, this.SkillVO.OnSkillEffectId, true, effectComponent.transform, true, true );
                var visualEffect = effectComponent.PlayEffect(VisualEffectActions.OnSkillEffectApplied);

                if (this.visualEffectDictionary != null)
                {
                    // Like charmedMinions, this Add throws if the same detectable is added twice
                    // before the dictionary is cleared.
                    this.visualEffectDictionary.Add(detectableComponent, visualEffect);
                }

                floatingTextSignal.Fire(effectComponent.transform, "RC_GENERAL_UI_022".ToLocalizedString(), new Color32(240, 50, 255, 255), size);
            }
        }

        private void MinionDefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
        {
            var defensiveComponent = sender as IDefensiveComponent;
            var detectableComponent = defensiveComponent.gameObject.GetComponent<IDetectableComponent>();
            // The handler is removed before the lookup, so it runs at most once per subscription.
            defensiveComponent.OnDestroyed -= MinionDefensiveComponent_OnDestroyed;

            MinionAI charmedMinion;
            // Only a minion this instance still holds is reverted. Its tags are flipped back, its
            // original list and FSM are restored, and it is removed from all three collections
            // with its effect stopped.
            if (detectableComponent != null && this.charmedMinions.TryGetValue(detectableComponent, out charmedMinion))
            {
                InvertAllTags(detectableComponent);
                if (charmedMinion.IsDefensive)
                {
                    minionsController.DefensiveMinions.Add(charmedMinion);
                    minionsController.OffensiveMinions.Remove(charmedMinion);
                }
                else
                {
                    minionsController.DefensiveMinions.Remove(charmedMinion);
                    minionsController.OffensiveMinions.Add(charmedMinion);
                }

                FSMMonoController minionFSMController = charmedMinion.GetComponent<FSMMonoController>();
                minionFSMController.ResetWithNewInitialData(charmedMinion.IsDefensive ? defensiveMinionFSM : offensiveMinionFSM );

                this.detectableComponentList.Remove(detectableComponent);
                this.charmedMinions.Remove(detectableComponent);

                IVisualEffect visualEffect;
                if (this.visualEffectDictionary.TryGetValue(detectableComponent, out visualEffect))
                {
                    visualEffect.Stop();
                }
                this.visualEffectDictionary.Remove(detectableComponent);
            }
        }

        private void AddCharmedEnemy(IDetectableComponent detectableComponent)
        {
            // Signal-delivered enemies take the same path as those found in range, including the
            // cross-instance cancel.
            AddNewCharmedEnemy(detectableComponent);
        }

    }
}
