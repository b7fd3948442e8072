/*
 * Sets the info content's text to the message and shows it under a localized title, passing the
 * caller's close flag straight through to the popup manager.
 */
namespace BriroTia
{
    using Zenject;

    public class ShowInfoPopupCommandHandler
    {
        [Inject] private PopupManager manager;
        [Inject] private InfoSmallContent infoPopupContent;

        public void Execute(string message, Ref<bool> close)
        {
            string titleLocalizationKey = "RC_GENERAL_PANEL_066".ToLocalizedString();
            infoPopupContent.SetText(message);
            manager.Show(infoPopupContent.GetType(), titleLocalizationKey, close);
        }
    }
}
