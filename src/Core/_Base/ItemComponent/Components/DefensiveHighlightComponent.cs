/*
 * Turns the item's defensive events into effects on the required AnimationShader. A hit plays the
 * hit flash, destruction plays disintegration, and a targeting change adds or removes the outline.
 * Each effect has its own enable flag, end value and duration. Handlers are hooked in Start after
 * the defensive component is cached, and the public outline methods also toggle an optional
 * selection object.
 */
using System;
using Zendenor;
using UnityEngine;

namespace BriroTia
{
    [RequireComponent(typeof(AnimationShader))]
    public class DefensiveHighlightComponent : BriroTiaBaseItemComponent
    {
        [SerializeField] private bool hitEffect = true;
        [SerializeField] private float hitEffectEndValue = 0.5f;
        [SerializeField] private float hitEffectTime = 0.15f;

        [SerializeField] private bool disintegrationEffect = true;
        [SerializeField] private float disintegrationEffectEndValue = 1f;
        [SerializeField] private float disintegrationEffectTime = 0.6f;

        [SerializeField] private bool targetedEffect = true;
        [SerializeField] private float targetedEffectAddEndValue = 1f;
        [SerializeField] private float targetedEffectAddTime = 0.3f;
        [SerializeField] private float targetedEffectRemoveEndValue = 0;
        [SerializeField] private float targetedEffectRemoveTime = 0.15f;

        [SerializeField] private GameObject selectionEffect;

        private AnimationShader animationShader;
        private IDefensiveComponent defensiveComponent;

        private void Start()
        {
            animationShader = GetComponent<AnimationShader>();
            defensiveComponent = GetCachedItemComponent<IDefensiveComponent>();

            // The selection object starts hidden whatever its saved state.
            if (selectionEffect != null)
            {
                selectionEffect.SetActive(false);
            }

            if (defensiveComponent != null)
            {
                defensiveComponent.OnReceived += DefensiveComponent_OnAttacked;
                defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;
                defensiveComponent.OnTargetedStatusChanged += DefensiveComponent_OnTargetingStatusChanged;
            }
        }

        /// <summary>
        /// Unhooks the three handlers added in Start when it is called.
        /// </summary>
        private void Destroy()
        {
            if (defensiveComponent != null)
            {
                defensiveComponent.OnReceived -= DefensiveComponent_OnAttacked;
                defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
                defensiveComponent.OnTargetedStatusChanged -= DefensiveComponent_OnTargetingStatusChanged;
            }
        }

        private void DefensiveComponent_OnDestroyed(object sender, EventArgs e)
        {
            if (disintegrationEffect)
            {
                animationShader.PlayDisintegration(disintegrationEffectEndValue, disintegrationEffectTime);
            }
        }

        private void DefensiveComponent_OnAttacked(object sender, EventArgs e)
        {
            if (hitEffect)
            {
                animationShader.PlayHitEffect(hitEffectEndValue, hitEffectTime);
            }
        }

        private void DefensiveComponent_OnTargetingStatusChanged(object sender, EventArgs e)
        {
            if (targetedEffect)
            {
                // The event args are unused; the current IsTargeted value chooses between adding
                // and removing the outline.
                if (defensiveComponent.IsTargeted)
                {
                    PlayHighlightEffect();
                }
                else
                {
                    PlayRemoveHighlightEffect();
                }
            }
        }

        public void PlayHighlightEffect()
        {
            animationShader.PlayAddOutline(targetedEffectAddEndValue, targetedEffectAddTime);

            // The selection object is shown only while a BattleMediator instance exists. The
            // outline plays either way.
            if (selectionEffect != null && BattleMediator.Instance != null)
            {
                selectionEffect.SetActive(true);
            }
        }

        public void PlayRemoveHighlightEffect()
        {
            // Fades the outline toward targetedEffectRemoveEndValue, which is 0 by default, over
            // targetedEffectRemoveTime.
            animationShader.PlayRemoveOutline(targetedEffectRemoveEndValue, targetedEffectRemoveTime);

            if (selectionEffect != null && BattleMediator.Instance != null)
            {
                selectionEffect.SetActive(false);
            }
        }
    }
}
