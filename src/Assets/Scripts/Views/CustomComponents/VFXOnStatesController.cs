/*
 * Starts and stops particle effects when the sibling Animator enters or exits named states. Start
 * makes one inactive copy of each configured effect under its bone, or under this object if no
 * bone is set. It records each copy by state name in four dictionaries: states that start it and
 * states that stop it, each split into enter and exit. It then hooks every OnEnterBehaviourState
 * on the Animator, and those callbacks look up the state name to play or stop the matching
 * effects.
 */
namespace BriroTia
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[RequireComponent(typeof(Animator))]
	public class VFXOnStatesController : MonoBehaviour
	{
		[SerializeField]
		private VFXState[] vfxStates = null;
		
		/// <summary>
		/// Enter-side lookups keyed by state name: effects to activate and play, and effects to
		/// stop and deactivate, when that state is entered.
		/// </summary>
		private Dictionary<string, List<ParticleSystem>> vfxStatesEnterStartIndexer;
		private Dictionary<string, List<ParticleSystem>> vfxStatesEnterEndIndexer;

		/// <summary>
		/// Exit-side counterparts of the enter lookups, used when the named state is exited.
		/// </summary>
		private Dictionary<string, List<ParticleSystem>> vfxStatesExitStartIndexer;
		private Dictionary<string, List<ParticleSystem>> vfxStatesExitEndIndexer;

		private void Start()
		{
			vfxStatesEnterStartIndexer = new Dictionary<string, List<ParticleSystem>>();
			vfxStatesEnterEndIndexer = new Dictionary<string, List<ParticleSystem>>();

			vfxStatesExitStartIndexer = new Dictionary<string, List<ParticleSystem>>();
			vfxStatesExitEndIndexer = new Dictionary<string, List<ParticleSystem>>();

			foreach (VFXState itemVfxState in vfxStates)
			{
				List<ParticleSystem> listParticleSystem;

				Dictionary<string, List<ParticleSystem>> currentVfxStateStartIndexer = (itemVfxState.start.state == State.OnEnter) ? vfxStatesEnterStartIndexer : vfxStatesExitStartIndexer;

				// The start list is created even for entries with no particle system, so a state
				// name may map to an empty list.
				if (!currentVfxStateStartIndexer.TryGetValue(itemVfxState.start.stateName, out listParticleSystem))
				{
					listParticleSystem = new List<ParticleSystem>();
					currentVfxStateStartIndexer.Add(itemVfxState.start.stateName, listParticleSystem);
				}

				if (itemVfxState.particleSystem != null)
				{
					ParticleSystem instantiatedParticle = Instantiate(itemVfxState.particleSystem, (itemVfxState.bone != null) ? itemVfxState.bone : transform);
					instantiatedParticle.gameObject.SetActive(false);
					// Zeroing the local position puts the effect exactly on its parent bone.
					instantiatedParticle.transform.localPosition = Vector3.zero;

					listParticleSystem.Add(instantiatedParticle);

					// With an empty end name the effect is never stopped by a state change once
					// started.
					if (itemVfxState.end.stateName != string.Empty)
					{
						Dictionary<string, List<ParticleSystem>> currentVfxStateEndIndexer = (itemVfxState.end.state == State.OnEnter) ? vfxStatesEnterEndIndexer : vfxStatesExitEndIndexer;
						// The same local variable is reused here to hold the end-state list.
						if (!currentVfxStateEndIndexer.TryGetValue(itemVfxState.end.stateName, out listParticleSystem))
						{
							listParticleSystem = new List<ParticleSystem>();
							currentVfxStateEndIndexer.Add(itemVfxState.end.stateName, listParticleSystem);
						}
						listParticleSystem.Add(instantiatedParticle);
					}
				}
			}

			// Handlers are attached only after all four lookups are built, so the callbacks always
			// find them filled.
			OnEnterBehaviourState[] behaviourArray = GetComponent<Animator>().GetBehaviours<OnEnterBehaviourState>();
			foreach (OnEnterBehaviourState item in behaviourArray)
			{
				item.OnStateEnterAction += OnStateEnter;
				item.OnStateExitAction += OnStateExit;
			}
		}

		private void OnStateEnter(string name)
		{
			List<ParticleSystem> listParticleSystem;

			if (vfxStatesEnterStartIndexer.TryGetValue(name, out listParticleSystem))
			{
				foreach (ParticleSystem item in listParticleSystem)
				{
					item.gameObject.SetActive(true);
					item.Play();
				}
			}
			// The end check runs after the start check, so an effect listed under the same state
			// for both is started and then at once stopped.
			if (vfxStatesEnterEndIndexer.TryGetValue(name, out listParticleSystem))
			{
				foreach (ParticleSystem item in listParticleSystem)
				{
					item.gameObject.SetActive(false);
					item.Stop();
				}
			}
		}

		private void OnStateExit(string name)
		{
			List<ParticleSystem> listParticleSystem;

			if (vfxStatesExitStartIndexer.TryGetValue(name, out listParticleSystem))
			{
				foreach (ParticleSystem item in listParticleSystem)
				{
					item.gameObject.SetActive(true);
					item.Play();
				}
			}
			if (vfxStatesExitEndIndexer.TryGetValue(name, out listParticleSystem))
			{
				foreach (ParticleSystem item in listParticleSystem)
				{
					item.gameObject.SetActive(false);
					item.Stop();
				}
			}
		}

		private enum State
		{
			OnEnter,
			OnExit
		}

		[Serializable]
		private class VFXState
		{
			public ParticleSystem particleSystem;
			public Transform bone;
			public StateStatus start;
			public StateStatus end;
		}

		[Serializable]
		private class StateStatus
		{
			public State state;
			/// <summary>
			/// An empty default here means an unset end state disables stopping.
			/// </summary>
			public string stateName = string.Empty;
		}
	}
}
