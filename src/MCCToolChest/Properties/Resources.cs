/*
 * Gives the program's strings, icons and bitmaps as static properties. Each icon property builds a
 * new Icon from the embedded blank.ico on every read, and each bitmap property turns such an icon
 * into a new Bitmap. Callers therefore own what they receive and can dispose it without affecting
 * later reads. The text properties are format strings whose {0} the caller fills in.
 */
using System.Drawing;
using System.Reflection;

namespace MCCToolChest.Properties
{
    /// <summary>
    /// The program's images, icons and texts. The original pictures are not in the tree: every
    /// icon is the blank 16x16 icon shipped beside this file, and every image a blank bitmap made
    /// from it.
    /// </summary>
    internal class Resources
    {
        internal static string AboutDialog
        {
            get { return "About {0}"; }
        }

        internal static string AboutTitle
        {
            // The title is the placeholder alone, so the formatted title is just the caller's
            // argument.
            get { return "{0}"; }
        }

        internal static string VersionLabel
        {
            get { return "Version {0}"; }
        }

        internal static string ChunkDesigner_CopyBlock
        {
            get { return "Copy block"; }
        }

        /// <summary>
        /// Every read creates a separate Icon, so two reads of the same property never return the
        /// same object.
        /// </summary>
        internal static Icon application { get { return BlankIcon(); } }
        internal static Icon biomes_icon { get { return BlankIcon(); } }
        internal static Icon CCLogo { get { return BlankIcon(); } }
        internal static Icon fe7_icon { get { return BlankIcon(); } }
        internal static Icon Garage_16 { get { return BlankIcon(); } }
        internal static Icon icon1 { get { return BlankIcon(); } }
        internal static Icon mcc1 { get { return BlankIcon(); } }
        internal static Icon MCC_Toolchest { get { return BlankIcon(); } }
        internal static Icon MCCTLogo { get { return BlankIcon(); } }
        internal static Icon MCCToolChest_ico { get { return BlankIcon(); } }
        internal static Icon Quartz_BlockPC { get { return BlankIcon(); } }
        internal static Icon tchest { get { return BlankIcon(); } }
        internal static Icon wrench_small_gray { get { return BlankIcon(); } }

        internal static Bitmap _1335132320_Minus_Circle { get { return BlankImage(); } }
        internal static Bitmap _1335139621_plus_circle { get { return BlankImage(); } }
        internal static Bitmap add_Active { get { return BlankImage(); } }
        internal static Bitmap delete { get { return BlankImage(); } }
        internal static Bitmap delete_x16 { get { return BlankImage(); } }
        internal static Bitmap editItem_Active { get { return BlankImage(); } }
        internal static Bitmap empty { get { return BlankImage(); } }
        internal static Bitmap FoodEmpty { get { return BlankImage(); } }
        internal static Bitmap FoodFull { get { return BlankImage(); } }
        internal static Bitmap FoodHalf { get { return BlankImage(); } }
        internal static Bitmap HeartEmpty { get { return BlankImage(); } }
        internal static Bitmap HeartFull { get { return BlankImage(); } }
        internal static Bitmap HeartHalf { get { return BlankImage(); } }
        internal static Bitmap none { get { return BlankImage(); } }
        internal static Bitmap PlayerHead { get { return BlankImage(); } }
        internal static Bitmap remove_Active { get { return BlankImage(); } }

        internal static Icon GetAppIcon()
        {
            // The application icon is mcc1, so each call also builds a fresh Icon.
            return mcc1;
        }

        private static Icon BlankIcon()
        {
            // The name must match the embedded resource's namespace-qualified name exactly, or no
            // stream is found.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MCCToolChest.Properties.blank.ico"))
            {
                // The Icon is built before the using block disposes the stream.
                return new Icon(stream);
            }
        }

        private static Bitmap BlankImage()
        {
            using (Icon icon = BlankIcon())
            {
                // ToBitmap creates a separate Bitmap, so the icon can be disposed as soon as it
                // returns.
                return icon.ToBitmap();
            }
        }
    }
}
