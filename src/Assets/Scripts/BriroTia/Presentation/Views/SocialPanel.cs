/*
 * The panel is the EnhancedScroller's delegate: the scroller asks it for the message count, each
 * row's height and a ChatMessageItem per visible row. Heights come from one hidden item, made the
 * first time it is needed. Refresh reassigns the delegate and reloads, and it runs each time the
 * Social tab is selected.
 */
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    // The Social tab: the chat. Lists ChatModel's messages as ChatMessageItems (like and delete go through the items)
    // and sends what the player submits in its input.
    public class SocialPanel : MonoBehaviour, IEnhancedScrollerDelegate
    {
        [SerializeField] private EnhancedScroller scroller;
        [SerializeField] private TMP_InputField messageInput;

        [Inject] private ChatModel chatModel;
        [Inject] private ChatMessageItem.Factory factory;
        [Inject] private SendChatMessageServiceCommand sendChatMessageServiceCommand;

        // an item that measures each message once (its CellSize)
        private ChatMessageItem sizeTemplate;

        public void OnSelectTab(Ref<TabName> index)
        {
            // Any other tab hides the panel, so each tab selection sets its visibility.
            gameObject.SetActive((TabName)index == TabName.Social);
            if (gameObject.activeSelf)
            {
                Refresh();
            }
        }

        public void Refresh()
        {
            scroller.Delegate = this;
            scroller.ReloadData();
        }

        // the input's submit
        public void OnSendMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return;
            }
            sendChatMessageServiceCommand.Fire(new SendChatMessageServiceRequestVO(message));
            // The input is cleared only after a send; blank or whitespace-only text stays as
            // typed.
            messageInput.text = string.Empty;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return chatModel.Messages.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            var vo = chatModel.Messages[dataIndex];
            // -1 marks a message not yet measured. The hidden template's Init runs on it before
            // CellSize is read, and a measured message skips this on later calls.
            if (vo.CellSize == -1)
            {
                if (sizeTemplate == null)
                {
                    sizeTemplate = (ChatMessageItem)factory.Create();
                    sizeTemplate.ActivateSizeFitter();
                    // The template stays inactive so that it never appears among the rows.
                    sizeTemplate.gameObject.SetActive(false);
                }
                sizeTemplate.Init(vo);
            }
            return vo.CellSize;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller supplies the view through the factory, then Init binds it to the
            // message at dataIndex; cellIndex is not used.
            var item = (ChatMessageItem)scroller.GetCellView(factory);
            item.Init(chatModel.Messages[dataIndex]);
            return item;
        }
    }
}
