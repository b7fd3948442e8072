/*
 * Keeps chat messages ordered by UTCTime and fires ChatMessagesChangedSignal after every add or
 * remove, even when nothing changed.
 */
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
    public class ChatModel
    {
        readonly List<ChatMessageVO> messages = new List<ChatMessageVO>();

        [Inject] ModelSignal.ChatMessagesChangedSignal chatMessagesChangedSignal;

        public IList<ChatMessageVO> Messages { get { return messages; } }

        public void AddMessages(IList<ChatMessageVO> list)
        {
            foreach (var message in list)
            {
                // A message whose Id is already present replaces the old one in place instead of
                // being added twice.
                int index = messages.FindIndex(m => m.Id == message.Id);
                if (index >= 0)
                {
                    messages[index] = message;
                }
                else
                {
                    messages.Add(message);
                }
            }
            // The whole list is sorted after merging. List.Sort is unstable, so messages with
            // equal UTCTime may swap order.
            messages.Sort((x, y) => x.UTCTime.CompareTo(y.UTCTime));
            chatMessagesChangedSignal.Fire();
        }

        public void RemoveMessage(string id)
        {
            messages.RemoveAll(m => m.Id == id);
            chatMessagesChangedSignal.Fire();
        }
    }
}
