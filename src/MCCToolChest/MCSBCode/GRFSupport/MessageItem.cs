using System;

namespace MCCToolChest.MCSBCode.GRFSupport
{
    /// <summary>
    /// A message of the game rules file: its id and its text, which may hold colour codes.
    /// </summary>
    [Serializable]
    public class MessageItem
    {
        private string messageId;
        private string message;

        public MessageItem() : this("", "")
        {
        }

        public MessageItem(string messageId, string message)
        {
            this.messageId = messageId;
            this.message = message;
        }

        public string MessageId
        {
            get => messageId;
            set => messageId = value;
        }

        public string Message
        {
            get => message;
            set => message = value;
        }

        public MessageItem Copy()
        {
            return new MessageItem(messageId, message);
        }
    }
}
