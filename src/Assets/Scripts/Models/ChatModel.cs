using System.Collections.Generic;

namespace BriroTia
{
    public class ChatModel
    {
        readonly List<ChatMessageVO> messages = new List<ChatMessageVO>();

        public IList<ChatMessageVO> Messages { get { return messages; } }

        public void AddMessages(IList<ChatMessageVO> list)
        {
            foreach (var message in list)
            {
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
            messages.Sort((x, y) => x.UTCTime.CompareTo(y.UTCTime));
        }
    }
}
