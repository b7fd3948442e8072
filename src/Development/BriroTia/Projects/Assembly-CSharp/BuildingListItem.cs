/*
 * Fills one entry of a building list from a BuildingVO. It sets the localized name, level, type
 * text, description, price, a thumbnail from the texture render system, and a count of placed
 * copies against the building limit. Locked templates get a grey thumbnail, a locked background
 * and a turret or trap hint. When the template id is in the player's new-building list, a badge
 * shows and a handler is added to Click. The first click then clears the badge, removes the id
 * from the player model and detaches the handler. OnClick passes the bound VO to every Click
 * subscriber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class BuildingListItem : MonoBehaviour
    {
        [Inject]
        public GlobalResourcesManager globalResourcesManager;

        [Inject]
        public MapModel mapModel;

        [Inject]
        TextureRenderSystem textureRenderSystem;

        [Inject]
        PlayerModel playerModel;

        [SerializeField]
        CanvasGroup canvasGroup;
        [SerializeField]
        RawImage thumbnail;
        [SerializeField]
        GameObject lockedBackground;
        [SerializeField]
        public RagnaUIText nameLabel;
        [SerializeField]
        public RagnaUIText levelLabel;
        [SerializeField]
        public RagnaUIText typeLabel;
        [SerializeField]
        public RagnaUIText descriptionLabel;
        [SerializeField]
        public RagnaUIText upgradeNeededLabel;
        [SerializeField]
        public RagnaUIText maxLabel;
        [SerializeField]
        GameObject priceBox;
        [SerializeField]
        GameObject newBuildingNotification;

        Color32 textWithBackgroundColor = new Color32(75,63,45,255);
        Color32 textWithoutBackgroundColor = new Color32(129, 114, 90, 255);

        TextureRenderSystem.TextureRenderSystemInfos renderSystem;

        BuildingVO vo;

        /// <summary>
        /// This is true while RemoveBuildingNotification is attached to Click. OnDestroy uses it to
        /// detach the handler if the item is destroyed before anyone clicks it.
        /// </summary>
        bool notificationActivated = false;

        public Action<BuildingVO> Click;
        public PriceComponent priceComponent;

        void OnDestroy() 
        {
            if(notificationActivated)
            {
                Click -= RemoveBuildingNotification;
            }
        }

        public void Init(BuildingVO vo) 
        {
            this.vo = vo;
            notificationActivated = false;

            nameLabel.text = vo.Name.ToLocalizedString();
            levelLabel.text = vo.Level.ToString();
            // Type is a flag set: any value containing the Trap bit reads as the trap type, and
            // everything else reads as the other type.
            typeLabel.text = (vo.Type & BuildingType.Trap) == BuildingType.Trap ? "RC_COLONY_TYPE_002".ToLocalizedString() : "RC_COLONY_TYPE_001".ToLocalizedString();
            descriptionLabel.text = vo.Info.ToLocalizedString();
            gameObject.name = vo.Name;
            priceComponent.SetPrice(vo.Cost);

            if(playerModel.NewBuidingIdList.Contains(vo.BuildingTemplateId)) 
            {
                notificationActivated = true;
                newBuildingNotification.SetActive(true);
                Click += RemoveBuildingNotification;
            }

            if(vo.BuildingTemplate.IsLocked)
            {
                upgradeNeededLabel.gameObject.SetActive(true);
                // The darker text colour is used over the locked background and the lighter one
                // without it.
                descriptionLabel.color = textWithBackgroundColor;
                lockedBackground.SetActive(true);
                thumbnail.color = Color.grey;

                // Turret is checked before Trap, so a template with both flags gets the turret
                // hint. A template with neither flag gets no new hint text.
                if(vo.BuildingTemplate.Type.HasFlag(BuildingType.Turret))
                {
                    upgradeNeededLabel.text = "RC_GENERAL_PANEL_141".ToLocalizedString();;
                }
                else if (vo.BuildingTemplate.Type.HasFlag(BuildingType.Trap))
                {
                    upgradeNeededLabel.text = "RC_GENERAL_PANEL_212".ToLocalizedString();;
                }
            }
            else
            {
                upgradeNeededLabel.gameObject.SetActive(false);
                descriptionLabel.color = textWithoutBackgroundColor;
                lockedBackground.SetActive(false);
                thumbnail.color = Color.white;
            }

            var count = 0;
            
            // Counts the map slots that hold this template. For example, three matching slots with
            // a limit of 5 show 3 against 5 in white; reaching 5 turns the label red.
            foreach(SlotVO slotVO in mapModel.Slots) 
            {
                if(slotVO.BuildingId == vo.BuildingTemplateId)
                    count++;
            }
            
            maxLabel.text = string.Format("RC_GENERAL_UI_004".ToLocalizedString(), count, vo.BuildingLimit);
            maxLabel.color = count < vo.BuildingLimit ? Color.white : Color.red;

            // The thumbnail comes from the render system entry keyed by the template's thumbnail
            // asset id.
            renderSystem = textureRenderSystem.GetRenderSystem(vo.BuildingTemplate.ThumbnailAssetId);
            thumbnail.texture = renderSystem.GetTexture(380);
        }

        void RemoveBuildingNotification(BuildingVO vo) 
        {
            notificationActivated = false;
            newBuildingNotification.SetActive(false);
            playerModel.RemoveNewBuildingNotification(vo.BuildingTemplateId);
            // Unsubscribing inside the handler means the badge is cleared at most once per Init.
            Click -= RemoveBuildingNotification;
        }

        public void OnClick() 
        {
            // The null check avoids invoking an empty delegate when nothing has subscribed.
            if(Click != null)
                Click(vo);
        }

        public class Factory : Factory<BuildingListItem> { }
    }
}
