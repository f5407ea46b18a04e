/*
 * Holds one language's name together with the list of its messages. The constructor and the setter
 * keep the list reference they are given, so any change made through Messages is seen by every
 * holder of that list.
 */
using System.Collections.Generic;

namespace MCCToolChest.MCSBCode.GRFSupport
{
    /// <summary>
    /// The messages of one language of the game rules file.
    /// </summary>
    public class LanguageMessages
    {
        private string language;
        private List<MessageItem> messages;

        public LanguageMessages(string language, List<MessageItem> messages)
        {
            this.language = language;
            this.messages = messages;
        }

        public string Language
        {
            get => language;
            set => language = value;
        }

        public List<MessageItem> Messages
        {
            get => messages;
            set => messages = value;
        }
    }
}
