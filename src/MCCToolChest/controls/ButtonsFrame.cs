using System;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.controls
{
    /// <summary>
    /// A narrow strip beside the NBT frame whose buttons, stacked from the top, open the editors
    /// for what the frame shows.
    /// </summary>
    public class ButtonsFrame : UserControl
    {
        protected void AddButton(string text, Func<EventHandler> handler)
        {
            Button button = new Button();
            button.Location = new Point(4, 4 + Controls.Count * 30);
            button.Size = new Size(64, 26);
            button.Text = text;
            // The handler is read at click time, so it sees what subscribed after construction.
            button.Click += (sender, e) =>
            {
                EventHandler h = handler();
                if (h != null) h(this, e);
            };
            Controls.Add(button);
        }
    }
}
