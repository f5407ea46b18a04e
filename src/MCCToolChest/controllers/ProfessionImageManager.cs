/*
 * Loads profession portraits from res/profession.png in the application folder and keeps them in
 * two static stores. One is an ImageList of 40 by 80 tiles, and the other is a dictionary of
 * MobImageData keyed by name. Reading ProfessionImages or calling GetMobImageDataByName runs Init
 * when its own store is null, and Init rebuilds both stores. Each entry in
 * MobImagesDefinition.professionImages gets its tile cut from a vertical strip at the row its
 * ImageId gives.
 */
using MCCToolChest.ConfigData;
using MCCToolChest.utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MCCToolChest.controllers
{
    public class ProfessionImageManager
    {
        static ImageUtils imageUtils = new ImageUtils();

        private static ImageList instanceImageList = null;

        /// <summary>
        /// This is keyed by MobImageData.Name, the same key used in the ImageList, so an entry and
        /// its picture can be found by one name.
        /// </summary>
        private static Dictionary<string, MobImageData> imagesData = null;

        public static ImageList ProfessionImages
        {
            get 
            {
                if (instanceImageList == null)
                {
                    Init();
                }
                return ProfessionImageManager.instanceImageList; 
            }
            set { ProfessionImageManager.instanceImageList = value; }
        }

        internal static Dictionary<string, MobImageData> GetMobImageDataByName()
        {
            // Init replaces the ImageList too, so any list set through ProfessionImages before
            // this point is discarded.
            if (imagesData == null)
            {
                Init();
            }
            return imagesData;
        }

        internal static void SetMobImageDataByName(Dictionary<string, MobImageData> value)
        {
            imagesData = value;
        }

        /// <summary>
        /// Both stores are recreated empty before loading, so calling Init again rebuilds them
        /// rather than adding duplicates.
        /// </summary>
        public static void Init()
        {
            instanceImageList = new ImageList();
            instanceImageList.ColorDepth = ColorDepth.Depth32Bit;
            instanceImageList.TransparentColor = Color.Transparent;
            instanceImageList.ImageSize = new Size(40, 80);
            imagesData = new Dictionary<string,MobImageData>();

            string BaseDir = System.AppDomain.CurrentDomain.BaseDirectory;
            // A trailing separator is appended so that the file name can be joined to the path
            // directly.
            String professionPath = Path.Combine(BaseDir, "res") + Path.DirectorySeparatorChar;
            String imgPath = professionPath + "profession.png";

            // LOAD LOCAL FILE
            loadFromFile(imgPath);

        }

        private static void loadFromFile(String imgPath)
        {
            // Init list.
            if (File.Exists(imgPath))
            {
                Image im = Image.FromFile(imgPath);

                // Each MobImageData object from the definition list has its Image property
                // overwritten here. Dictionary.Add throws if two definitions share a Name.
                foreach (MobImageData mobImageData in MobImagesDefinition.professionImages)
                {
                    mobImageData.Image = extractImage(mobImageData.ImageId, im);
                    instanceImageList.Images.Add(mobImageData.Name, mobImageData.Image);
                    imagesData.Add(mobImageData.Name, mobImageData);

                }
            }

        }

        /// <summary>
        /// Tiles are stacked vertically with no horizontal offset. An imageId of 2 gives y = 160,
        /// so source rows 160 to 239 are copied into a new 40 by 80 bitmap.
        /// </summary>
        private static Image extractImage(int imageId, Image imageSource)
        {
            int x = 0;
            int y = imageId * 80;
            Bitmap bmpImage = new Bitmap(40, 80);

            using (Graphics gImage = Graphics.FromImage(bmpImage))
            {
                gImage.DrawImage(imageSource, new Rectangle(0, 0, 40, 80), new Rectangle(x, y, 40, 80), GraphicsUnit.Pixel);
            }

            return bmpImage;
        }

    }
}
