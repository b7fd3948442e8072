/*
 * Content that a popup parents, shows and notifies on activation changes.
 */
using UnityEngine;

namespace BriroTia
{
	public interface IPopupContent
	{
		Popup Type { get; }
		GameObject gameObject { get; }
		Transform transform { get; }
		void OnActivated();
		void OnDeactivated();
	}
}
