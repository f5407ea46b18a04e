using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MCCToolChest.controls
{
    /// <summary>
    /// A progress bar drawn with a gradient fill.
    /// </summary>
    public class ProgressBarEx : ProgressBar
    {
        /// <summary>
        /// Constructs a new ProgressBarEx.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProgressBarEx()
        {
            // UserPaint makes the control call OnPaint instead of letting the native progress bar
            // draw itself.
            SetStyle(ControlStyles.UserPaint, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Disabled to prevent flicker
        }

        /// <summary>
        /// Paint the control.
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draw into a bitmap then apply to the graphics in one go.
            // Prevents a lot of flicker.
            using (Image img = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(img))
                {
                    // Draw the background bar
                    Rectangle innerRect = new Rectangle(0, 0, Width, Height);
                    // IsSupported is false when visual styles are off; then no themed background
                    // is drawn and only the gradient fill appears.
                    if (ProgressBarRenderer.IsSupported)
                        ProgressBarRenderer.DrawHorizontalBar(g, innerRect);
                    // Shrinking by 2 on each side leaves a 2-pixel border, so a 100x20 bar gets a
                    // 96x16 fill area at (2,2).
                    innerRect.Inflate(new Size(-2, -2));

                    // Calculate the filled fraction
                    double fraction = (double)Value / (double)Maximum;
                    // The width is truncated. For example, Value 30 of Maximum 100 on a 96-pixel
                    // area gives 28.8, which becomes 28.
                    innerRect.Width = (int)(innerRect.Width * fraction);
                    // LinearGradientBrush rejects a rectangle with zero width, so an empty bar
                    // still gets one pixel.
                    if (innerRect.Width == 0)
                        innerRect.Width = 1; // Need to width of 1 to draw

                    // Gradient
                    LinearGradientBrush brush = new LinearGradientBrush(innerRect, BackColor, ForeColor, LinearGradientMode.Vertical);
                    // The brush rectangle already starts at (2,2) after Inflate, so filling at the
                    // same origin lines the gradient up with the fill.
                    g.FillRectangle(brush, 2, 2, innerRect.Width, innerRect.Height);

                    // Draw onto graphics
                    e.Graphics.DrawImage(img, 0, 0);
                    img.Dispose();
                }
            }
        }
    }
}
