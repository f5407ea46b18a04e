/*
 * Builds one shared image list with a solid 25 by 25 pixel colour swatch for each biome in
 * Constants.biomeList, so biome colours can be shown as small icons. The list is built on the
 * first read of BiomeImages and kept in a static field after that. Each swatch is stored under the
 * key "biome_" plus the biome's Id.
 */
using MCCToolChest.model;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.controllers
{
    public class BiomeImageManager
    {
        private static ImageList instanceBiomeImageList = null;

        public static ImageList BiomeImages
        {
            get
            {                
                // The list is built only when the field is null, so later reads reuse the same
                // swatches; assigning null through the setter makes the next read rebuild it.
                if (instanceBiomeImageList == null)
                {
                    instanceBiomeImageList = new ImageList();
                    instanceBiomeImageList.ColorDepth = ColorDepth.Depth32Bit;
                    instanceBiomeImageList.TransparentColor = Color.Transparent;
                    instanceBiomeImageList.ImageSize = new Size(25, 25);

                    foreach (Biome biome in Constants.biomeList.Values)
                    {
                        //Add image without frame
                        Bitmap img = new Bitmap(25, 25);
                        using (Graphics gImage = Graphics.FromImage(img))
                        {
                            // Shifting 255 left by 24 sets the alpha byte to full, which makes the
                            // swatch opaque; a biome Color of 0x3F76E4 becomes 0xFF3F76E4.
                            using (SolidBrush br = new SolidBrush(Color.FromArgb((255 << 24) + (int)biome.Color)))
                                gImage.FillRectangle(br, 0, 0, 25, 25);
                        }
                        // Callers look up a swatch by this key, so a biome with Id 7 is found
                        // under "biome_7".
                        instanceBiomeImageList.Images.Add("biome_" + biome.Id, img);
                    }
                }
                return instanceBiomeImageList;                
            }
            set { instanceBiomeImageList = value; }
        }
    }
}
