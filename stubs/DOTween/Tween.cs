// Stand-in for DOTween (DG.Tweening): tweens and sequences that move their values over the frames of the Unity stand-in; not the real library.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public sealed class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;

		internal static void Ensure()
		{
			if (instance != null) return;
			var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
			DontDestroyOnLoad(go);
			instance = go.AddComponent<DOTweenComponent>();
		}

		void OnDestroy() => DOTween.tweens.Clear();

		void Update()
		{
			foreach (var t in DOTween.tweens.ToArray())
			{
				if (!t.active || !t.playing) continue;
				if (t.target is UnityEngine.Object o && o == null)
				{
					t.DoKill(false);
					continue;
				}
				float dt = t.independent ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.elapsedDelay < t.delay)
				{
					t.elapsedDelay += dt;
					if (t.elapsedDelay < t.delay) continue;
					dt = t.elapsedDelay - t.delay;
				}
				try { t.Goto(t.position + dt, true); }
				catch (Exception e) { Debug.LogWarning("An error inside a tween callback was taken care of: " + e); }
				if (t.complete && t.autoKill) t.DoKill(false);
			}
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only eight of DOTween's Ease members exist in this stub, and in another order, so their
	/// numeric values differ from the library's.
	/// </summary>
	public enum Ease { Unset, Linear, InOutQuad, InCubic, OutCubic, InOutCubic, OutBounce, InOutBounce }
	public enum LoopType { Restart, Yoyo }

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		public static bool defaultTimeScaleIndependent;

		internal static T Add<T>(T t) where T : Tween
		{
			DOTweenComponent.Ensure();
			t.independent = defaultTimeScaleIndependent;
			tweens.Add(t);
			return t;
		}

		public static Sequence Sequence() => Add(new Sequence());

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => To(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) => To(null, getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t));
		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => To(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) => To(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			float v = startValue;
			return To(() => v, x => setter(v = x), endValue, duration);
		}

		internal static Tweener To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) =>
			Add(new TweenerCore<T>(getter, setter, endValue, lerp) { target = target, duration = duration });

		/// <summary>
		/// This stub only matches tweens whose target is this object, because it has no ids.
		/// DOTween's Kill also matches tweens given an id with SetId.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			var killed = tweens.FindAll(t => t.target == targetOrId);
			foreach (var t in killed) t.DoKill(complete);
			return killed.Count;
		}

		/// <summary>
		/// Internal in this stub and matched by target only, whereas DOTween.Complete is public and
		/// also accepts an id.
		/// </summary>
		internal static int Complete(object target)
		{
			var found = tweens.FindAll(t => t.target == target);
			foreach (var t in found) t.DoComplete();
			return found.Count;
		}
	}

	public abstract class Tween
	{
		internal object target;
		internal Sequence parent;
		internal float duration, delay, elapsedDelay, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal bool active = true, playing = true, started, complete, autoKill = true, independent;
		internal TweenCallback onStart, onUpdate, onComplete, onStepComplete;

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

		internal abstract void Startup();
		internal abstract void Apply(float time, bool fireStart);

		int CompletedLoops(float at) => duration <= 0 ? Math.Max(loops, 1) : (int)Math.Min(at / duration, loops < 0 ? int.MaxValue : loops);

		void ApplyCycle(int cycle, float time, bool fireStart) =>
			Apply(loopType == LoopType.Yoyo && cycle % 2 == 1 ? duration - time : time, fireStart);

		internal void Goto(float to, bool fireStart)
		{
			to = Math.Max(0f, Math.Min(to, FullDuration));
			if (started && to == position) return;
			if (!started)
			{
				started = true;
				Startup();
				if (fireStart) onStart?.Invoke();
			}
			int before = CompletedLoops(position), after = CompletedLoops(to);
			bool forward = to > position;
			position = to;
			if (duration <= 0) Apply(0f, fireStart);
			else
			{
				float local = to - after * duration;
				int cycle = local <= 0 && after > 0 ? after - 1 : after;
				if (local <= 0 && after > 0) local = duration;
				if (forward && after > before) ApplyCycle(before, duration, fireStart);
				ApplyCycle(cycle, local, fireStart);
			}
			onUpdate?.Invoke();
			if (forward) for (int i = before; i < after && active; i++) onStepComplete?.Invoke();
			if (loops >= 0 && to >= FullDuration)
			{
				if (complete) return;
				complete = true;
				playing = false;
				onComplete?.Invoke();
			}
			else complete = false;
		}

		internal void DoKill(bool completeFirst)
		{
			if (!active) return;
			if (completeFirst) DoComplete();
			active = playing = false;
			DOTween.tweens.Remove(this);
			if (this is Sequence s) foreach (var child in s.children) child.DoKill(false);
		}

		internal void DoComplete()
		{
			if (!active || parent != null || loops < 0) return;
			elapsedDelay = delay;
			Goto(FullDuration, false);
			if (complete && autoKill) DoKill(false);
		}

		internal void DoRewind(bool includeDelay)
		{
			if (!active || parent != null) return;
			playing = false;
			if (includeDelay) elapsedDelay = 0;
			if (started) Goto(0f, false);
			complete = false;
		}
	}

	public abstract class Tweener : Tween
	{
	}

	sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly T endValue;
		readonly Func<T, T, float, T> lerp;
		T startValue;

		public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, Func<T, T, float, T> lerp)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.lerp = lerp;
		}

		internal override void Startup() => startValue = getter();
		internal override void Apply(float time, bool fireStart) => setter(lerp(startValue, endValue, duration > 0 ? Evaluate(ease, time / duration) : 1f));

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
				case Ease.OutBounce: return Bounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
				default: return t * (2 - t);
			}
		}

		static float Bounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}

	public sealed class Sequence : Tween
	{
		internal readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		float lastInsertTime, lastTime;

		internal Sequence DoInsert(float atPosition, Tween t)
		{
			DOTween.tweens.Remove(t);
			atPosition += t.delay;
			lastInsertTime = atPosition;
			t.parent = this;
			t.autoKill = false;
			t.delay = t.elapsedDelay = 0;
			if (t.loops < 0) t.loops = 1;
			children.Add(t);
			starts.Add(atPosition);
			duration = Math.Max(duration, atPosition + t.FullDuration);
			return this;
		}

		internal Sequence DoAppend(Tween t) => DoInsert(duration, t);
		internal Sequence DoJoin(Tween t) => DoInsert(lastInsertTime, t);

		internal override void Startup() { }

		internal override void Apply(float time, bool fireStart)
		{
			bool forward = time >= lastTime;
			lastTime = time;
			for (int n = 0; n < children.Count; n++)
			{
				int i = forward ? n : children.Count - 1 - n;
				if (time >= starts[i] || children[i].started) children[i].Goto(time - starts[i], fireStart);
			}
		}
	}
}
