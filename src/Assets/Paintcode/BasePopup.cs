/*
 * Shows popup contents as a stack of pages: the top page is the one on screen, and its title and
 * close setting drive the shared header and close button. Show and AddContent push a page,
 * RemoveContent pops back to the page beneath, and Hide empties the stack and deactivates the
 * popup. The close button pops a page while more than one is stacked, and otherwise fires the hide
 * signal with this popup's Type.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public abstract class BasePopup : MonoBehaviour, IPopup
	{
		private class Page
		{
			public IPopupContent Content;
			public string Title;
			public bool IsClosable;
		}

		[SerializeField]
		private Transform contentAnchor;

		public RagnaUIText titleText;

		[SerializeField]
		private GameObject closeButton;

		[Inject]
		private UISignal.HidePopupSignal hidePopupSignal;

		private readonly Stack<Page> pages = new Stack<Page>();

		public abstract Popup Type { get; }

		public bool IsOpen
		{
			get
			{
				return gameObject.activeSelf;
			}
		}

		public bool IsClosable
		{
			get
			{
				// False on an empty stack, so Peek is never reached without a page.
				return IsOpen && pages.Count > 0 && pages.Peek().IsClosable;
			}
		}

		public void Show(IPopupContent content, string title, bool isClosableButtonNeeded)
		{
			gameObject.SetActive(true);
			Push(content, title, isClosableButtonNeeded);
		}

		public void AddContent(IPopupContent content, string title, bool isClosableButtonNeeded)
		{
			if (pages.Count > 0)
			{
				// Only the current top is hidden so that the new page shows alone; its
				// OnDeactivated is not called here.
				pages.Peek().Content.gameObject.SetActive(false);
			}
			Show(content, title, isClosableButtonNeeded);
		}

		public void RemoveContent()
		{
			// Popping the last page would leave nothing to show, so the whole popup closes
			// instead.
			if (pages.Count <= 1)
			{
				Hide();
				return;
			}
			Leave(pages.Pop().Content);
			Page page = pages.Peek();
			page.Content.gameObject.SetActive(true);
			Display(page);
		}

		public void Hide()
		{
			while (pages.Count > 0)
			{
				Leave(pages.Pop().Content);
			}
			gameObject.SetActive(false);
		}

		public void OnCloseButtonClick()
		{
			if (pages.Count > 1)
			{
				RemoveContent();
			}
			else
			{
				hidePopupSignal.Fire(Type);
			}
		}

		private void Push(IPopupContent content, string title, bool isClosable)
		{
			Page page = new Page { Content = content, Title = title, IsClosable = isClosable };
			pages.Push(page);
			content.transform.SetParent(contentAnchor, false);
			content.gameObject.SetActive(true);
			Display(page);
			content.OnActivated();
		}

		private void Display(Page page)
		{
			titleText.text = page.Title;
			// A null or empty title hides the title text.
			titleText.gameObject.SetActive(!string.IsNullOrEmpty(page.Title));
			closeButton.SetActive(page.IsClosable);
		}

		private static void Leave(IPopupContent content)
		{
			content.OnDeactivated();
			content.gameObject.SetActive(false);
		}
	}
}
