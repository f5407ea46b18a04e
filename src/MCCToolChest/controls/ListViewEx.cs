using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.controls {
    /// <summary>
    /// A list view that draws an insertion line above the row LineBefore or below the row
    /// LineAfter while rows are dragged; -1 draws none.
    /// </summary>
    public class ListViewEx : ListView {
        const int WM_PAINT = 0x0F;

        [DefaultValue(-1)]
        public int LineBefore { get; set; } = -1;

        [DefaultValue(-1)]
        public int LineAfter { get; set; } = -1;

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT) {
                DrawInsertionLine();
            }
        }

        void DrawInsertionLine() {
            int index = LineBefore >= 0 ? LineBefore : LineAfter;
            if (index < 0 || index >= Items.Count) {
                return;
            }
            Rectangle bounds = Items[index].GetBounds(ItemBoundsPortion.Entire);
            int y = LineBefore >= 0 ? bounds.Top : bounds.Bottom - 1;
            using (Graphics graphics = CreateGraphics()) {
                graphics.DrawLine(Pens.Red, bounds.Left, y, bounds.Right, y);
            }
        }
    }
}
