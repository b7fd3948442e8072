/*
 * Shows a fullscreen popup for a hero unlock. Init fills a raw image and a localized label from a
 * HeroVO. Close either moves on to the next just-unlocked hero or hides the fullscreen popup. The
 * texture is dropped on deactivation and fetched again on activation from the stored VO.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using BriroTia;

namespace BriroTia
{
    public class HeroUnlockFullscreenContent : BriroTia.BasePopupContent
    {
        [SerializeField]
        private RawImage Illustration;

        [SerializeField]
        private RagnaUIText Label;

        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private HeroModel heroModel;
        [Inject] private UISignal.HidePopupSignal hidePopupSignal;
        [Inject] private ShowHeroUnlockedFullscreenCommand showHeroUnlockedFullscreenCommand;

        private HeroVO vo;

        public override Popup Type => Popup.Fullscreen;

        public void Init(HeroVO vo)
        {
            // Kept so OnActivated can reload the illustration after OnDeactivated has cleared it.
            this.vo = vo;

            Illustration.texture = globalResourcesManager.GetResourceById<Texture>(vo.IllustrationAssetId);
            Label.text           = vo.UnlockText.ToLocalizedString();
        }

        public void Close()
        {
            // A non-null result means another hero is waiting for its own unlock screen, so the
            // popup is reused instead of hidden.
            var heroVO = heroModel.CheckHasJustUnlockedHeroes();
            if(heroVO != null)
            {
                showHeroUnlockedFullscreenCommand.Fire(heroVO);
            }
            else
            {
                hidePopupSignal.Fire(Popup.Fullscreen);
            }
        }

        public override void OnActivated()
        {
            if (vo != null)
            {
                Illustration.texture = globalResourcesManager.GetResourceById<Texture>(vo.IllustrationAssetId);
            }
        }

        public override void OnDeactivated()
        {
            Illustration.texture = null;
        }
    }
}
