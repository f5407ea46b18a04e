/*
 * Cuts an image into 128×128 tiles and writes each tile into a numbered map in a shared sorted
 * dictionary. ConvertImage resizes the image to the requested size, optionally with the
 * perspective-keeping resize. It centres the result on a canvas rounded up to whole multiples of
 * 128. It then walks the tiles row by row, giving them consecutive map numbers starting at index.
 * For each tile it creates any missing map, converts the pixels with Substrate's MapConverter and
 * reports progress through the optional BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using MCCToolChest.model;
using MCCToolChest.utils;
using Substrate.Data;
using Substrate.Nbt;

namespace MCCToolChest.MCSBCode.Workers
{
    public class MapConverterWorker
    {
        ImageUtils image;
        BackgroundWorker bw;
        /// <summary>
        /// Tile count of the current ConvertImage call; used as the divisor in updateProgress.
        /// </summary>
        int mapTotal;

        public MapConverterWorker()
        {
            image = new ImageUtils();
        }

        public MapConverterWorker(BackgroundWorker backgroundWorker)
        {
            image = new ImageUtils();
            bw = backgroundWorker;
        }

        public void ConvertImage(int width, int height, Bitmap inImage, SortedDictionary<int, MCMap> mapList, int index, bool retainPerspective, bool interpolate)
        {
            MapConverter mapConvert = new Substrate.Data.MapConverter();
            // Example: a width of 300 gives ceil(2.34) = 3 maps across, a delta of 84, and so a
            // left margin of 42 pixels when centred below.
            int mapsAcrossWidth = (int)Math.Ceiling((decimal)width / 128);
            int mapsAcrossHeight = (int)Math.Ceiling((decimal)height / 128);
            int deltaWidth = (mapsAcrossWidth * 128) - width;
            int deltaHeight = (mapsAcrossHeight * 128) - height;
            mapTotal = mapsAcrossWidth * mapsAcrossHeight;

            Bitmap workImage;
            if (retainPerspective)
                workImage = image.ResizeWithPerspective(inImage, width, height, interpolate);
            else
                workImage = new Bitmap(inImage, width, height);

            // Padding is needed only when a side is not already a multiple of 128; otherwise the
            // resized image is sliced directly.
            if ((mapsAcrossWidth * 128 != width) || (mapsAcrossHeight * 128 != height))
            {
                var biggerImage = image.NewMapImage(mapsAcrossWidth * 128, mapsAcrossHeight * 128);
                var graphics = Graphics.FromImage(biggerImage);
                graphics.DrawImage(workImage, deltaWidth / 2, deltaHeight / 2);
                graphics.Dispose();
                workImage = biggerImage;
            }

            int mCount = 0;
            for (int mapY = 0; mapY < mapsAcrossHeight; mapY++)
                for (int mapX = 0; mapX < mapsAcrossWidth; mapX++)
                {
                    var tempImage = image.NewMapImage();
                    var graphics = Graphics.FromImage(tempImage);
                    var sRect = new Rectangle(mapX * 128, mapY * 128, 128, 128);
                    var dRect = new Rectangle(0, 0, 128, 128);
                    graphics.DrawImage(workImage, dRect, sRect, GraphicsUnit.Pixel);
                    graphics.Dispose();
                    // Tiles are numbered left to right, then top to bottom; with an index of 10
                    // and a 3×2 grid they become maps 10 to 15, and maps already present are
                    // overwritten in place.
                    int newIndex = index + mCount;
                    if (!mapList.ContainsKey(newIndex)) mapList.Add(newIndex, new MCMap(newIndex));
                    mapConvert.BitmapToMap(mapList[newIndex].Map, tempImage);
                    // A map that was just created keeps its New status; a map that already existed
                    // is marked Changed.
                    if (mapList[newIndex].MapStatus != MapStatusType.New)
                        mapList[newIndex].MapStatus = MapStatusType.Changed;
                    mapList[newIndex].Map.Dimension = -1;
                    mCount++;
                    updateProgress(mCount);
                }
        }

        private void updateProgress(int count)
        {
            int percent = (int)(((float)count / (float)mapTotal) * 100);
            string message = string.Format(EnglishTable.Intance._3711, count, mapTotal);
            logEntry(message, percent);
        }

        private void logEntry(String entry, int progress = 0)
        {
            if (bw != null)
                bw.ReportProgress(progress, entry);
        }
    }
}
