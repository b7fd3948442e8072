/*
 * Tweens float shader properties on every renderer under this object, inactive ones included,
 * using DOTween on each renderer's own material. The renderer list is gathered on first use and
 * then reused. Hit flashes and selection blinks kill the tweens already running on a material
 * before they start. The plain tweens do not, so a new one can overlap a running one on the same
 * property.
 */
using DG.Tweening;
using UnityEngine;

namespace BriroTia
{
    /** Animates the shader values of the item's renderers: disintegration, hit flash, outline, selection blink, red tint **/
    public class AnimationShader : MonoBehaviour
    {
        private const string Disintegration = "_Disintegration";
        private const string HitEffect = "_HitEffect";
        private const string Outline = "_Outline";
        private const string RedEffect = "_RedEffect";

        [SerializeField]
        private float blinkValue = 1f;
        [SerializeField]
        private float blinkTime = 0.5f;

        private Renderer[] renderers;

        private Renderer[] Renderers
        {
            // Filled once on first read, so renderers added to the hierarchy afterwards are never
            // animated.
            get { return renderers ?? (renderers = GetComponentsInChildren<Renderer>(true)); }
        }

        public void PlayDisintegration(float endValue, float time)
        {
            Tween(Disintegration, endValue, time);
        }

        public void PlayHitEffect(float endValue, float time)
        {
            foreach (Renderer renderer in Renderers)
            {
                Material material = renderer.material;
                // Running tweens are completed, not just stopped. A flash already in progress
                // therefore snaps back to its start value before that value is read, so repeated
                // hits cannot ratchet the value upward.
                DOTween.Kill(material, true);
                float startValue = material.GetFloat(HitEffect);
                // The flash rises and falls in two equal halves. For example, time 0.4 goes up for
                // 0.2 seconds and back for 0.2 seconds. The sequence is targeted at the material
                // so the next Kill on that material finds it.
                DOTween.Sequence()
                    .Append(material.DOFloat(endValue, HitEffect, time / 2f))
                    .Append(material.DOFloat(startValue, HitEffect, time / 2f))
                    .SetTarget(material);
            }
        }

        public void PlayAddOutline(float endValue, float time)
        {
            Tween(Outline, endValue, time);
        }

        public void PlayRemoveOutline(float endValue, float time)
        {
            Tween(Outline, endValue, time);
        }

        public void PlaySelectionBlink(bool active)
        {
            foreach (Renderer renderer in Renderers)
            {
                Material material = renderer.material;
                // The running blink is stopped where it is, and the outline is then forced back to
                // 0 before a new blink may start.
                DOTween.Kill(material);
                material.SetFloat(Outline, 0f);
                if (active)
                {
                    // The loop is infinite, going 0 to blinkValue and back, so it only ends when
                    // tweens on this material are killed.
                    material.DOFloat(blinkValue, Outline, blinkTime).SetLoops(-1, LoopType.Yoyo);
                }
            }
        }

        public void PlayRedEffect(float value)
        {
            foreach (Renderer renderer in Renderers)
            {
                renderer.material.SetFloat(RedEffect, value);
            }
        }

        private void Tween(string property, float endValue, float time)
        {
            foreach (Renderer renderer in Renderers)
            {
                renderer.material.DOFloat(endValue, property, time);
            }
        }
    }
}
