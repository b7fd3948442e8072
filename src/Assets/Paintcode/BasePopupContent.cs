/*
 * Base for popup contents: activating or deactivating only toggles the GameObject, and subclasses
 * get the injected AudioManager.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public abstract class BasePopupContent : MonoBehaviour, IPopupContent
	{
		[Inject]
		protected AudioManager audioManager;

		public abstract Popup Type { get; }

		public virtual void OnActivated()
		{
			gameObject.SetActive(true);
		}

		public virtual void OnDeactivated()
		{
			gameObject.SetActive(false);
		}
	}
}
