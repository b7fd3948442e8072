// Stand-in for DOTween (DG.Tweening): settings, controls and shortcut extensions on Unity objects; not the real library.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// On a Sequence the ease is stored but never used, since Sequence.Apply hands time to its
		/// children unchanged. DOTween eases a sequence's whole timeline.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t.loopType);
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t.parent != null || t.started) return t;
			t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
			t.loopType = loopType;
			return t;
		}
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

		public static Sequence Append(this Sequence s, Tween t) => s.started || t.parent != null ? s : s.DoAppend(t);
		public static Sequence Join(this Sequence s, Tween t) => s.started || t.parent != null ? s : s.DoJoin(t);
	}

	public static class TweenExtensions
	{
		static bool Controllable(Tween t) => t != null && t.active && t.parent == null;

		public static void Kill(this Tween t, bool complete = false) { if (Controllable(t)) t.DoKill(complete); }
		public static void Complete(this Tween t) { if (Controllable(t)) t.DoComplete(); }
		public static void Rewind(this Tween t, bool includeDelay = true) { if (Controllable(t)) t.DoRewind(includeDelay); }
		public static void Restart(this Tween t, bool includeDelay = true)
		{
			if (!Controllable(t)) return;
			t.DoRewind(includeDelay);
			t.playing = true;
		}
		public static T Play<T>(this T t) where T : Tween { if (Controllable(t) && !t.complete) t.playing = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { if (Controllable(t)) t.playing = false; return t; }
		public static bool IsPlaying(this Tween t) => Controllable(t) && t.playing;
	}

	public static class ShortcutExtensions
	{
		static Tweener To(Component target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			DOTween.To(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		static Tweener To(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
			DOTween.To(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		static Tweener Rotate(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
			DOTween.To(target, getter, setter, endValue, duration, (a, b, t) => a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)) * t);
		static float Shortest(float angle) { angle %= 360f; return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle; }

		public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
			To(target, () => target.localScale.x, x => { var v = target.localScale; v.x = x; target.localScale = v; }, endValue, duration);
		public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
			To(target, () => target.position.x, x => { var v = target.position; v.x = x; target.position = v; }, endValue, duration);
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
			To(target, () => target.localPosition.x, x => { var v = target.localPosition; v.x = x; target.localPosition = v; }, endValue, duration);
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
			To(target, () => target.localPosition.y, y => { var v = target.localPosition; v.y = y; target.localPosition = v; }, endValue, duration);
		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) =>
			To(target, () => target.localPosition.z, z => { var v = target.localPosition; v.z = z; target.localPosition = v; }, endValue, duration);
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
			Rotate(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
			Rotate(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration);

		public static Tweener DOColor(this Material target, Color endValue, string property, float duration) =>
			DOTween.To(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration, (a, b, t) => a + (b - a) * t);
		public static Tweener DOFloat(this Material target, float endValue, string property, float duration) =>
			DOTween.To(target, () => target.GetFloat(property), f => target.SetFloat(property, f), endValue, duration, (a, b, t) => a + (b - a) * t);

		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
		public static int DOComplete(this Component target) => DOTween.Complete(target);
	}

	public static class ShortcutExtensions46
	{
		static Tweener To(Component target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping) =>
			DOTween.To(target, getter, setter, endValue, duration, (a, b, t) => snapping ? (float)Math.Round(a + (b - a) * t) : a + (b - a) * t);
		static Tweener To(Component target, DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration, bool snapping) =>
			DOTween.To(target, getter, setter, endValue, duration, (a, b, t) =>
			{
				var v = a + (b - a) * t;
				return snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
			});

		public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
			DOTween.To(target, () => target.color, c => target.color = c, endValue, duration, (a, b, t) => a + (b - a) * t);
		public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
			To(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration, false);
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) => To(target, () => target.alpha, a => target.alpha = a, endValue, duration, false);
		public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false) => To(target, () => target.value, v => target.value = v, endValue, duration, snapping);
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
			To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
			To(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, snapping);
		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
			To(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, snapping);
		public static Tweener DOMinSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false) =>
			To(target, () => new Vector2(target.minWidth, target.minHeight), v => { target.minWidth = v.x; target.minHeight = v.y; }, endValue, duration, snapping);
	}
}
