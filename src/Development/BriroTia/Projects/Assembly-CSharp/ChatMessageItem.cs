/*
 * Renders one chat message cell inside an EnhancedScroller list: sender name, text, elapsed time
 * and like count, plus a delete button for chat moderators. The player's own messages get a
 * different background, padding and colours from other messages. The entry with id "-1" is a blank
 * spacer with no background or likes. A cell flagged by ActivateSizeFitter measures itself with
 * content size fitters and stores the cell, background and label sizes on the VO; regular cells
 * copy those stored sizes instead of measuring. Liking updates the VO before sending the request,
 * and deleting sends the request and hides the cell.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

namespace BriroTia
{
    public class ChatMessageItem : EnhancedScrollerCellView
    {
        [SerializeField]
        RagnaUIText userNameLabel;
        [SerializeField]
        RagnaUIText messageLabel;
        [SerializeField]
        RagnaUIText timeLabel;
        [SerializeField]
        Image background;
        [SerializeField]
        HorizontalLayoutGroup backgroundHorizontalLayoutGroup;
        [SerializeField]
        VerticalLayoutGroup verticalLayoutGroup;
        [SerializeField]
        ContentSizeFitter messageLabelcontentSizeFitter;
        [SerializeField]
        ContentSizeFitter backgrouindContainerSizeFitter;
        [SerializeField]
        ContentSizeFitter messageContainerSizeFitter;
        [SerializeField]
        LayoutElement layoutElement;
        [SerializeField]
        GameObject deleteMessageButton;

        [SerializeField]
        int[] backgroundPaddingLeftValues;
        [SerializeField]
        int[] VerticalLayoutLeftRightValues;

        [Header("Backgrounds")]
        [SerializeField]
        Sprite[] backgrounds;
        [SerializeField]
        Color[] fromColors;
        [SerializeField]
        Color[] timeColors;
        [SerializeField]
        Color[] messageColors;

        [SerializeField]
        GameObject likeGroup;
        [SerializeField]
        Sprite[] likeIconSprites;
        [SerializeField]
        Image likeIcon;
        [SerializeField]
        Sprite[] likeBackgroundSprites;
        [SerializeField]
        Image likeBackground;
        [SerializeField]
        RagnaUIText likeCountLabel;

        ServerModel serverModel;
        PlayerModel playerModel;
        DeleteChatMessageServiceCommand deleteChatMessageServiceCommand;
        LikeChatMessageServiceCommand likeChatMessageServiceCommand;

        RectTransform messageItemRectTransform;
        RectTransform backgroundRectTransform;
        RectTransform messageLabelRectTranform;

        bool isItemSizerTemplate;

        ChatMessageVO vo;

        /// <summary>
        /// Dependencies arrive by method injection, and Init does nothing until playerModel has
        /// been set.
        /// </summary>
        [Inject]
        void Constructor(ServerModel serverModel, PlayerModel playerModel, DeleteChatMessageServiceCommand deleteChatMessageServiceCommand, LikeChatMessageServiceCommand likeChatMessageServiceCommand)
        {
            this.serverModel = serverModel;
            this.playerModel = playerModel;
            this.deleteChatMessageServiceCommand = deleteChatMessageServiceCommand;
            this.likeChatMessageServiceCommand = likeChatMessageServiceCommand;
        }

        void Awake()
        {
            // Caches the rect transforms; the null checks keep any value that is already cached.
            if (backgroundRectTransform == null)
            {
                backgroundRectTransform = background.GetComponent<RectTransform>();
            }

            if (messageLabelRectTranform == null)
            {
                messageLabelRectTranform = messageLabel.GetComponent<RectTransform>();
            }

            if (messageItemRectTransform == null)
            {
                messageItemRectTransform = GetComponent<RectTransform>();
            }
        }

        public void Init(ChatMessageVO vo)
        {
            this.vo = vo;

            if (playerModel != null)
            {
                // The moderator flag decides the delete button for every message, including the
                // player's own.
                deleteMessageButton.SetActive(playerModel.PlayerPermissions.HasFlag(PlayerPermissions.ChatModerator));
                likeGroup.SetActive(true);

                if (vo.UserId == playerModel.UserId)
                {
                    background.gameObject.SetActive(true);
                    // Index 1 of each style array is the player's own style and index 0 is
                    // everyone else's, so each array needs both entries.
                    backgroundHorizontalLayoutGroup.padding.left = backgroundPaddingLeftValues[1];

                    verticalLayoutGroup.padding.left = VerticalLayoutLeftRightValues[1];

                    background.sprite = backgrounds[1];
                    userNameLabel.color = fromColors[1];
                    timeLabel.color = timeColors[1];
                    messageLabel.color = messageColors[1];
                }
                else if (vo.Id == "-1") // Add space to the bottom of the ScrollRect
                {
                    background.gameObject.SetActive(false);

                    likeGroup.SetActive(false);
                }
                else
                {
                    background.gameObject.SetActive(true);
                    backgroundHorizontalLayoutGroup.padding.left = backgroundPaddingLeftValues[0];

                    verticalLayoutGroup.padding.left = VerticalLayoutLeftRightValues[0];

                    background.sprite = backgrounds[0];
                    userNameLabel.color = fromColors[0];
                    timeLabel.color = timeColors[0];
                    messageLabel.color = messageColors[0];
                }

                userNameLabel.text = vo.UserName;
                messageLabel.text = vo.Message;
                // Elapsed time is the server's current UTC time minus the message's UTC time,
                // formatted through the localized template.
                timeLabel.text = string.Format("RC_GENERAL_PANEL_273".ToLocalizedString(), (serverModel.UTCTime.Value - vo.UTCTime).ToTimeString(false));

                UpdateElementSize();
                UpdateLikeCountLabel();
            }
        }

        public void OnLikeClicked()
        {
            // The VO is changed before the request is sent, and a liked message ignores further
            // clicks. Each VO therefore sends at most one like from this cell.
            if (!vo.IsLiked)
            {
                vo.Likes++;
                vo.IsLiked = true;
                UpdateLikeCountLabel();
                likeChatMessageServiceCommand.Fire(new LikeChatMessageServiceRequestVO(vo.Id));
            }
        }

        void UpdateLikeCountLabel()
        {
            likeIcon.sprite = vo.IsLiked ? likeIconSprites[1] : likeIconSprites[0];
            likeBackground.sprite = vo.IsLiked ? likeBackgroundSprites[1] : likeBackgroundSprites[0];
            likeCountLabel.text = vo.Likes.ToFormattedPrice();
        }

        public void DeleteMessage()
        {
            deleteChatMessageServiceCommand.Fire(new DeleteChatMessageServiceRequestVO(vo.Id));
            // Hides the cell right after firing the request, without waiting for a reply.
            gameObject.SetActive(false);
        }

        void UpdateElementSize()
        {
            // The measuring cell runs its fitters directly so the layout follows the new text.
            // Other cells skip measuring and apply the sizes cached on the VO.
            if (isItemSizerTemplate)
            {
                messageLabelcontentSizeFitter.SetLayoutVertical();
                messageLabelcontentSizeFitter.SetLayoutHorizontal();
                backgrouindContainerSizeFitter.SetLayoutVertical();
                messageContainerSizeFitter.SetLayoutVertical();
                messageContainerSizeFitter.SetLayoutHorizontal();
            }
            else
            {
                // Width is kept from the current rect; only the height comes from the VO.
                messageItemRectTransform.sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, vo.CellSize);
                backgroundRectTransform.sizeDelta = vo.BackgroundSize;
                messageLabelRectTranform.sizeDelta = vo.MessageLabelSize;
            }

            // A CellSize of -1 marks a VO that has not been measured. The forced rebuild lets the
            // fitters settle before the sizes are read and stored for later cells.
            if (vo.CellSize == -1 && isItemSizerTemplate)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(messageItemRectTransform);
                vo.CellSize = messageItemRectTransform.sizeDelta.y;
                vo.BackgroundSize = backgroundRectTransform.sizeDelta;
                vo.MessageLabelSize = messageLabelRectTranform.sizeDelta;
            }
        }

        public void ActivateSizeFitter()
        {
            messageContainerSizeFitter.enabled = true;
            messageLabelcontentSizeFitter.enabled = true;
            backgrouindContainerSizeFitter.enabled = true;
            // Turns on the three fitters and marks this cell as the measuring one for
            // UpdateElementSize.
            isItemSizerTemplate = true;
        }

        /// <summary>
        /// Declared with new because the name hides an inherited member; it produces the base cell
        /// view type.
        /// </summary>
        public new class Factory : Factory<EnhancedScrollerCellView> { }
    }
}
