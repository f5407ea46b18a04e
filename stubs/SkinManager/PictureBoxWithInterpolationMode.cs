// Replaces SkinManager.controls.PictureBoxWithInterpolationMode of an outside control library: a
// PictureBox that draws its image with the interpolation mode it is given, so that small pixel
// images can be scaled up without blurring.
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SkinManager.controls
{
    public class PictureBoxWithInterpolationMode : PictureBox
    {
        public InterpolationMode InterpolationMode { get; set; }

        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode;
            base.OnPaint(pe);
        }
    }
}
