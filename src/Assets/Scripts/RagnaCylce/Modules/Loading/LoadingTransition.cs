/*
 * Fades a CanvasGroup toward a target alpha using unscaled time, so the fade still runs while
 * Time.timeScale is 0. Show and Hide only change the target, and just one coroutine runs at a
 * time. A Hide during a fade-in therefore reverses the same fade. On reaching the target,
 * OnInCompleted fires for a nonzero target and OnOutCompleted for zero.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BriroTia
{
    public class LoadingTransition : MonoBehaviour
    {
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private float duration = 0.3f;

        private float targetAlpha;
        private bool isFading;

        public event Action OnInCompleted;
        public event Action OnOutCompleted;

        private void Awake()
        {
            canvasGroup.alpha = 0f;
        }

        public void Show()
        {
            Fade(1f);
        }

        public void Hide()
        {
            Fade(0f);
        }

        private void Fade(float alpha)
        {
            targetAlpha = alpha;
            if (!isFading)
            {
                isFading = true;
                StartCoroutine(FadeRoutine());
            }
        }

        private IEnumerator FadeRoutine()
        {
            // If alpha already equals the target, the loop is skipped and the completion event
            // fires at once, inside the Show or Hide call.
            while (canvasGroup.alpha != targetAlpha)
            {
                // With duration 0.3 and a 1/60 s frame, step is about 0.056, so a full fade takes
                // about 18 frames.
                float step = Time.unscaledDeltaTime / duration;
                canvasGroup.alpha = targetAlpha > canvasGroup.alpha ? Mathf.Min(targetAlpha, canvasGroup.alpha + step) : Mathf.Max(targetAlpha, canvasGroup.alpha - step);
                yield return null;
            }
            isFading = false;
            if (targetAlpha > 0f)
            {
                OnInCompleted?.Invoke();
            }
            else
            {
                OnOutCompleted?.Invoke();
            }
        }
    }
}
