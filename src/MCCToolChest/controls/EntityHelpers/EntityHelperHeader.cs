using System;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.controls.EntityHelpers
{
    /// <summary>
    /// The title bar of an entity helper. A click toggles between expanded and contracted and
    /// raises ChangeViewState; the helper then resizes itself.
    /// </summary>
    public class EntityHelperHeader : Label
    {
        public EntityHelperHeader()
        {
            TextAlign = ContentAlignment.MiddleLeft;
            Padding = new Padding(24, 0, 0, 0);
            Cursor = Cursors.Hand;
        }

        public event EventHandler ChangeViewState;

        public EntityHelperViewState ViewState { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ViewState = (ViewState == EntityHelperViewState.Expanded) ? EntityHelperViewState.Contracted : EntityHelperViewState.Expanded;
            Invalidate();
            if (ChangeViewState != null)
            {
                ChangeViewState(this, EventArgs.Empty);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A triangle left of the title points down while expanded and right while contracted.
            int y = Height / 2;
            Point[] arrow = (ViewState == EntityHelperViewState.Expanded)
                ? new Point[] { new Point(6, y - 3), new Point(16, y - 3), new Point(11, y + 3) }
                : new Point[] { new Point(8, y - 5), new Point(14, y), new Point(8, y + 5) };
            using (Brush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.FillPolygon(brush, arrow);
            }
        }
    }
}
