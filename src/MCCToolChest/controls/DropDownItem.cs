/*
 * Holds one drop-down entry with a separate key, value and display text. It also builds a 16 by 16
 * swatch image filled with the colour named by the value. ToString returns the value, not Text, so
 * controls that show the item's string show its value.
 */
using System.Drawing;

namespace MCCToolChest.controls {
    public class DropDownItem {

        public string Value { get; set; }
        public string Key { get; set; }
        public string Text { get; set; }

        public Image Image { get; set; }


        public DropDownItem() : this("", "", "")
        {

        }

        public DropDownItem(string key, string val, string text)
        {
            Value = val;
            Key = key;
            Text = text;

            Image = new Bitmap(16, 16);

            using (Graphics g = Graphics.FromImage(Image))
            {
                using (Brush b = new SolidBrush(Color.FromName(val)))
                {
                    g.DrawRectangle(Pens.White, 0, 0, Image.Width, Image.Height);
                    g.FillRectangle(b, 1, 1, Image.Width - 1, Image.Height - 1);
                }
            }
        }

        public override string ToString()
        {
            return Value;
        }

    }
}
