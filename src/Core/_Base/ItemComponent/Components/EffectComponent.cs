/*
 * Keeps a table from each visual-effect action to the effect id and placement to use, and plays
 * those effects through the injected VisualEffectManager when the item's offensive or defensive
 * component fires. AddOrUpdateEffect fills the table. PlayEffect looks up an action and either
 * attaches the effect to an owner transform or spawns it at a position, scaled by EffectsScale.
 * When hit, the item reuses the attacker's OnDamageToGive id as its own OnDamageToReceive effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia
{
    public class EffectComponent : MonoBehaviour
    {
        [Inject] private VisualEffectManager visualEffectManager;

        private IOffensiveComponent offensiveComponent;
        private IDefensiveComponent defensiveComponent;

        /// <summary>
        /// Holds one entry per action. For an action that was never registered, PlayEffect returns
        /// null.
        /// </summary>
        private Dictionary<VisualEffectActions, EffectInfo> effectActionsEffectInfoDictionary = new Dictionary<VisualEffectActions, EffectInfo>();

        private float effectsScale;

        public Transform OnTargetedAnchor { get; private set; }
        /// <summary>
        /// Set elsewhere to make the next emission play OnAttackShield instead of OnAttack. That
        /// emission clears it again.
        /// </summary>
        public bool IsAttackingShield { get; set; }
        public float EffectsScale
        {
            get
            {
                return effectsScale;
            }
            set
            {
                effectsScale = value;
            }
        }

        private void Start()
        {
            // Both components are looked up on this same GameObject.
            offensiveComponent = GetComponent<IOffensiveComponent>();
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmission += OffensiveComponent_OnEmission;
            }

            defensiveComponent = GetComponent<IDefensiveComponent>();
            if (defensiveComponent != null)
            {
                defensiveComponent.OnReceived += DefensiveComponent_OnReceived;
                defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;
            }

            IsAttackingShield = false;
        }

        private void OnDestroy()
        {
            if (offensiveComponent != null)
            {
                offensiveComponent.OnEmission -= OffensiveComponent_OnEmission;
            }

            if (defensiveComponent != null)
            {
                defensiveComponent.OnReceived -= DefensiveComponent_OnReceived;
                defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
            }
        }

        public void Init(Transform onTargetedAnchor)
        {
            OnTargetedAnchor = onTargetedAnchor;
        }

        public void AddOrUpdateEffect(VisualEffectActions visualEffectAction, int id, bool isChildOfOwner = false, Transform owner = null, bool isStaticOwner = false, bool doKeepOwner = true)
        {
            EffectInfo effectInfo;

            // For an existing entry, the id and flags are replaced. The owner is replaced only
            // when the entry was not registered with a static owner, and isStaticOwner itself
            // keeps its first value.
            if (effectActionsEffectInfoDictionary.TryGetValue(visualEffectAction, out effectInfo))
            {
                effectInfo.id = id;
                effectInfo.isChildOfOwner = isChildOfOwner;
                effectInfo.doKeepOwner = doKeepOwner;

                if (!effectInfo.isStaticOwner)
                {
                    effectInfo.owner = owner;
                }
            }
            else
            {
                effectActionsEffectInfoDictionary.Add(visualEffectAction, new EffectInfo(id, owner, isStaticOwner, isChildOfOwner, doKeepOwner));
            }
        }

        private int GetId(VisualEffectActions visualEffectAction)
        {
            EffectInfo effectInfo;

            if (effectActionsEffectInfoDictionary.TryGetValue(visualEffectAction, out effectInfo))
            {
                return effectInfo.id;
            }

            // -1 means the action has no entry.
            return -1;
        }

        private void DefensiveComponent_OnReceived(object sender, ReceiverComponentEventArgs e)
        {
            EffectComponent emitterEffectComponent = e.Emitter.gameObject.GetComponent<EffectComponent>();

            if (emitterEffectComponent != null && emitterEffectComponent.GetId(VisualEffectActions.OnDamageToGive) != -1)
            {
                // Expects an OnDamageToReceive entry to exist already, because its owner is read
                // through the indexer, which throws KeyNotFoundException otherwise. The entry is
                // switched to child-of-owner with the attacker's id.
                AddOrUpdateEffect(VisualEffectActions.OnDamageToReceive, emitterEffectComponent.GetId(VisualEffectActions.OnDamageToGive), true, effectActionsEffectInfoDictionary[VisualEffectActions.OnDamageToReceive].owner);
                PlayEffect(VisualEffectActions.OnDamageToReceive);
            }
        }

        private void DefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
        {
            // Unhooks itself so the destruction effect plays once.
            defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
            PlayEffect(VisualEffectActions.OnDestruction);
        }

        private void OffensiveComponent_OnEmission(object sender, System.EventArgs e)
        {
            if (IsAttackingShield)
            {
                IsAttackingShield = false;
                PlayEffect(VisualEffectActions.OnAttackShield);
            }
            else
            {
                PlayEffect(VisualEffectActions.OnAttack);
            }

            // The secondary effect follows every emission, shield or not.
            PlayEffect(VisualEffectActions.OnAttackSecondary);
        }

        public IVisualEffect PlayEffect(VisualEffectActions visualEffectActions)
        {
            EffectInfo effectInfo;

            if(effectActionsEffectInfoDictionary.TryGetValue(visualEffectActions, out effectInfo))
            {
                if(effectInfo.isChildOfOwner)
                {
                    // Attached: the effect is parented to the stored owner, or to this transform
                    // when no owner is set.
                    return visualEffectManager.PlayEffect(effectInfo.id, effectInfo.owner ?? transform, effectInfo.doKeepOwner, effectsScale);
                }
                else
                {
                    // Detached: the effect is spawned at the owner's position, or at this object's
                    // position when no owner is set.
                    return visualEffectManager.PlayEffect(effectInfo.id, effectInfo.owner != null ? effectInfo.owner.position : transform.position, effectsScale);
                }
            }

            return null;
        }
    }
}
