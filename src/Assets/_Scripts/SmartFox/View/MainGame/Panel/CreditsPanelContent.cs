/*
 * Starts the scrolling credits text when the panel opens and stops it when the panel closes, so
 * the scroll runs only while the panel is shown.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class CreditsPanelContent : BasePopupContent
    {
        [SerializeField]
        private ScrollingText scrollingText;

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();

            scrollingText.StartScrolling();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            scrollingText.StopScrolling();
        }
    }
} 
