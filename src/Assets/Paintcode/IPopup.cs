/*
 * Contract of a popup that stacks contents: open and closable state, showing, adding and removing
 * pages, and hiding.
 */
using UnityEngine;

namespace BriroTia
{
	public interface IPopup
	{
		Popup Type { get; }
		GameObject gameObject { get; }
		bool IsOpen { get; }
		bool IsClosable { get; }
		void Show(IPopupContent content, string title, bool isClosableButtonNeeded);
		void AddContent(IPopupContent content, string title, bool isClosableButtonNeeded);
		void RemoveContent();
		void Hide();
	}
}
