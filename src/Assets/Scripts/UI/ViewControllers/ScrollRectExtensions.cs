/*
 * Adds a DOTween tween that animates a ScrollRect's vertical normalized position, where 0 is the
 * bottom and 1 the top, to a target value.
 */
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ViewControllers
{
    public static class ScrollRectExtensions
    {
        public static Tweener DOVerticalNormalizedPosition(this ScrollRect scrollRect, float endValue, float duration)
        {
            // The getter and setter read and write the live property on each step, so the tween
            // starts from wherever the view currently is.
            return DOTween.To(() => scrollRect.verticalNormalizedPosition, x => scrollRect.verticalNormalizedPosition = x, endValue, duration);
        }
    }
}
