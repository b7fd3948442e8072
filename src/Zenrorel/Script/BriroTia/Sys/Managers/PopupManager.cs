/*
 * Routes popup requests to one popup container per Popup category and tracks which content objects
 * may be shown in them. Zenject calls Init with every registered content and popup. Contents are
 * hidden and indexed by their concrete type, while popups are parented under the anchor for their
 * category and hidden. Show, AddContent, Hide, screen blocking and the back button are reached
 * through signal subscriptions made in Init and removed in OnDestroy. Show and AddContent look up
 * the content by type, then hand it to the popup registered for the content's own Type, and the
 * blocker image's active state is the only record of whether the screen is blocked.
 */
using System;
using System.Collections.Generic;
using UISignal;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class PopupManager : MonoBehaviour
    {
        [SerializeField]
        private Transform smallPopupAnchor;
        [SerializeField]
        private Transform panelPopupAnchor;
        [SerializeField]
        private Transform fullScreenPopupAnchor;
        [SerializeField]
        private Transform specialPopupAnchor;
        [SerializeField]
        private Image screenBlocker;

        /// <summary>
        /// Holds one popup per category; RegisterPopupType keeps the first popup seen for a
        /// category.
        /// </summary>
        private Dictionary<Popup, IPopup> popupTypePopupDictionnary;
        /// <summary>
        /// Keyed by each content's runtime type, which is the key Show and AddContent receive.
        /// </summary>
        private Dictionary<Type, IPopupContent> popupContentTypeContentDictionary;
        private BlockScreenSignal blockScreenSignal;
        private ShowPopupSignal showPopupSignal;
        private AddPopupContentSignal addPopupContentSignal;
        private HidePopupSignal hidePopupSignal;
        private BackButtonPressed backButtonPressed;

        /// <summary>
        /// Runs as an injected method once Zenject has resolved the lists and signals; the
        /// serialized anchors are read here, so they must already be assigned in the inspector.
        /// </summary>
        [Inject]
        private void Init(List<IPopupContent> contents, List<IPopup> popups, BlockScreenSignal blockScreenSignal, HidePopupSignal hidePopupSignal, BackButtonPressed backButtonPressed, ShowPopupSignal showPopupSignal, AddPopupContentSignal addPopupContentSignal)
        {
            popupContentTypeContentDictionary = new Dictionary<Type, IPopupContent>();
            foreach (IPopupContent content in contents)
            {
                content.gameObject.SetActive(false);
                // Dictionary.Add throws on a second content of the same concrete type, so each
                // content class can be registered only once.
                popupContentTypeContentDictionary.Add(content.GetType(), content);
            }

            popupTypePopupDictionnary = new Dictionary<Popup, IPopup>();
            foreach (IPopup popup in popups)
            {
                Transform popupAnchor = null;

                // Popup.None and any other value fall to default and leave the anchor null, so
                // SetParent(null, false) moves that popup to the scene root.
                switch (popup.Type)
                {
                    case Popup.Small:
                        popupAnchor = smallPopupAnchor;
                        break;
                    case Popup.Panel:
                        popupAnchor = panelPopupAnchor;
                        break;
                    case Popup.Fullscreen:
                        popupAnchor = fullScreenPopupAnchor;
                        break;
                    case Popup.Special:
                        popupAnchor = specialPopupAnchor;
                        break;
                    default:
                        break;
                }

                // A second popup of an already registered category is not stored, yet it is still
                // reparented and hidden below.
                RegisterPopupType(popup.Type, popup);
                // Passing false keeps local rather than world transform values; the local position
                // is then zeroed so the popup sits exactly on its anchor.
                popup.gameObject.transform.SetParent(popupAnchor, false);
                popup.gameObject.transform.localPosition = Vector3.zero;
                popup.Hide();
            }

            this.blockScreenSignal = blockScreenSignal;
            this.hidePopupSignal = hidePopupSignal;
            this.backButtonPressed = backButtonPressed;
            this.showPopupSignal = showPopupSignal;
            this.addPopupContentSignal = addPopupContentSignal;

            // Signal subscriptions; OnDestroy removes these same five handlers.
            this.blockScreenSignal += OnBlockScreen;
            this.showPopupSignal += Show;
            this.addPopupContentSignal += AddContent;
            this.hidePopupSignal += Hide;
            this.backButtonPressed += HideOnCloseButton;
        }

        private void OnDestroy()
        {
            blockScreenSignal -= OnBlockScreen;
            showPopupSignal -= Show;
            addPopupContentSignal -= AddContent;
            hidePopupSignal -= Hide;
            backButtonPressed -= HideOnCloseButton;

            // Cleared after unsubscribing, so no signal can reach a handler that works on the
            // emptied dictionaries.
            Clear();
        }

        private void OnBlockScreen(bool block)
        {
            screenBlocker.gameObject.SetActive(block);
        }

        public bool IsScreenBlocked()
        {
            return screenBlocker.gameObject.activeSelf;
        }
        
        private void Clear()
        {
            popupTypePopupDictionnary.Clear();
            popupContentTypeContentDictionary.Clear();
        }

        /// <summary>
        /// True as soon as any registered popup reports itself open, and false when none are
        /// registered.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                foreach (KeyValuePair<Popup, IPopup> popup in popupTypePopupDictionnary)
                {
                    if (popup.Value.IsOpen)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void RegisterPopupType(Popup type, IPopup popup)
        {
            if (!popupTypePopupDictionnary.ContainsKey(type))
            {
                popupTypePopupDictionnary.Add(type, popup);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if contentType was not injected or its Type has no
        /// registered popup. Whatever the popup of that category was showing is hidden first, so
        /// Show replaces rather than stacks, and the content is activated before being handed over.
        /// </summary>
        public void Show(Type contentType, string title = "", bool isClosableButtonNeeded = true)
        {
            IPopupContent content = popupContentTypeContentDictionary[contentType];
            content.gameObject.SetActive(true);
            Hide(content.Type);
            popupTypePopupDictionnary[content.Type].Show(content, title, isClosableButtonNeeded);
        }

        /// <summary>
        /// Unlike Show, nothing is hidden first, so the content is given to the popup alongside
        /// what it already shows.
        /// </summary>
        public void AddContent(Type contentType, string title, bool isClosableButtonNeeded = true)
        {
            IPopupContent content = popupContentTypeContentDictionary[contentType];
            content.gameObject.SetActive(true);
            popupTypePopupDictionnary[content.Type].AddContent(content, title, isClosableButtonNeeded);
        }

        public void RemoveContent(Popup type)
        {
            popupTypePopupDictionnary[type].RemoveContent();
        }

        /// <summary>
        /// Popup.None acts as "all", and every registered popup is hidden.
        /// </summary>
        private void Hide(Popup type)
        {
            if(type != Popup.None)
            {
                popupTypePopupDictionnary[type].Hide();
            }
            else
            {
                foreach (var popupType in popupTypePopupDictionnary)
                {
                    popupType.Value.Hide();
                }
            }
        }
		
		/// <summary>
		/// Hides every popup whose IsClosable is true, whatever category is passed in; non-closable
		/// popups stay open.
		/// </summary>
		private void HideOnCloseButton(Popup type)
        {
            foreach(var popupType in popupTypePopupDictionnary)
            {
                if(popupType.Value.IsClosable)
                {
                    popupType.Value.Hide();
                }
            }
        }
    }
}
