using MCCToolChest.Controls;
using MCCToolChest.Events;
using MCCToolChest.utils;
using Substrate;
using Substrate.Nbt;
using System;
using System.Windows.Forms;

namespace MCCToolChest.forms
{
    public partial class PixelArt : Form
    {
        private System.Drawing.Bitmap _pixelArtImage;

        public PixelArt()
        {
            InitializeComponent();
        }

        private void LoadFile_Click(object sender, EventArgs e)
        {
            LoadImageFile();
        }

        private void LoadImageFile()
        {
            //set the file dialog properties
            string DefaultDirectory = @"C:\";
            // The label says zip, but only jpg, png and tif files can be picked.
            string Filter = "Zip Files (*.jpg, *.png, *.tif)|*.jpg;*.png;*.tif";
            string FilterIndex = null;

            //show the dialog
            string full_path = FileUtils.getOpenFileWithDefaults(DefaultDirectory, Filter, FilterIndex, null);

            //if there is a selected file, load it
            if (!String.IsNullOrWhiteSpace(full_path))
            {
                loadImage(full_path);
            }
        }

        /// <summary>
        /// Each load replaces the previous bitmap; the image is only held in the field and not
        /// shown in the picture box.
        /// </summary>
        private void loadImage(string path)
        {
            if (!string.IsNullOrWhiteSpace(path))
            {
                // The Bitmap constructor throws if the file is missing or is not a readable image.
                // The error is shown and the previous image is kept.
                try
                {
                    _pixelArtImage = new System.Drawing.Bitmap(path);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is OutOfMemoryException)
                {
                    MessageBox.Show(this, ex.Message, "Unable to load image", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void PixelArt_Load(object sender, EventArgs e)
        {
            this.Icon = global::MCCToolChest.Properties.Resources.MCC_Toolchest;
        }
    }
}
