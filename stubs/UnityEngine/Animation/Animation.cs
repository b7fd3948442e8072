// Stand-in for Unity (UnityEngine): animators and animations that keep their parameters and play time, moving nothing; not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public struct AnimatorStateInfo
	{
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly HashSet<string> triggers = new HashSet<string>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public void SetFloat(string name, float value) => floats[name] = value;
		public void SetTrigger(string name) => triggers.Add(name);

		// The stand-in has no animator controllers, so there are no state machine behaviours to return.
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour => new T[0];
	}

	public sealed class Animation : Behaviour
	{
		float playingUntil = float.NegativeInfinity;

		AnimationClip defaultClip;

		// An animation from a scene or prefab holds its clip: a blank one when none was given.
		public AnimationClip clip { get => defaultClip ??= new AnimationClip { name = "" }; set => defaultClip = value; }
		public bool isPlaying => Time.time < playingUntil;

		public bool Play() => Play(clip.name);
		public bool Play(string animation)
		{
			if (clip.name != animation) return false;
			playingUntil = Time.time + clip.length;
			return true;
		}
		public void Stop() => playingUntil = float.NegativeInfinity;
	}
}
