/*
 * Fades a critical-health overlay for the unit most recently reported by the hero-switched signal.
 * Every frame it maps that unit's health ratio through a curve to the canvas alpha, clamped to
 * 0..1. The pulse animation plays while alpha is above zero and stops at zero. Until the first
 * switch, nothing updates and alpha stays at the 0 set in Awake.
 */
using Zendenor;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    /// <summary>
    /// Overlay effect when current cycler hero is in critical health state during a battle
    /// </summary>
    public class CriticalHealthOverlay : MonoBehaviour
    {
        [Inject] public BattleSignal.HeroSwitchedSignal heroSwitchedSignal;

        [SerializeField, Tooltip("define the ratio beween health and the overlay opacity")]
        private AnimationCurve healthToOpacityRatio;
        /// <summary>
        /// animation played when overlay appears
        /// </summary>
        [SerializeField]
        private Animation pulseAnimation;
        [SerializeField]
        private CanvasGroup canvasGroup;

        private IDefensiveComponent unitDefensiveComponent;

        private void Awake()
        {
            // The subscription made here is paired with the removal in OnDestroy.
            heroSwitchedSignal += OnHeroSwitched;
            canvasGroup.alpha = 0;
        }

        private void OnDestroy()
        {
            heroSwitchedSignal -= OnHeroSwitched;
        }

        private void OnHeroSwitched(UnitAI unit)
        {
            unitDefensiveComponent = unit.GetComponent<IDefensiveComponent>();
        }

        private void Update()
        {
            if (unitDefensiveComponent != null)
            {
                // Amount over MaximumAmount is the value read on the curve's horizontal axis.
                var currentHealthRatio = unitDefensiveComponent.Amount / unitDefensiveComponent.MaximumAmount;
                var opacity = Mathf.Clamp01(healthToOpacityRatio.Evaluate(currentHealthRatio));
                canvasGroup.alpha = opacity;
                if (opacity == 0 && pulseAnimation.isPlaying)
                {
                    pulseAnimation.Stop();
                }
                else if (opacity > 0 && !pulseAnimation.isPlaying)
                {
                    pulseAnimation.Play();
                }
            }
        }
    }
}
