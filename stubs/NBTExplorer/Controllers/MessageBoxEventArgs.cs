// Replaces NBTExplorer.Controllers.MessageBoxEventArgs of the outside NBT editor: a question or
// notice the controller hands to its host to show; the host puts the answer in Result.
using System;
using System.Windows.Forms;

namespace NBTExplorer.Controllers
{
    public class MessageBoxEventArgs : EventArgs
    {
        public MessageBoxEventArgs(string message, MessageBoxButtons buttons)
        {
            Message = message;
            Buttons = buttons;
        }

        public string Message { get; private set; }

        public MessageBoxButtons Buttons { get; private set; }

        public DialogResult Result { get; set; }
    }
}
