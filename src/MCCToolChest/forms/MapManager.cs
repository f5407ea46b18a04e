/*
 * A Windows Forms dialog that puts an image onto a Substrate map item. The constructor turns the
 * map's NBT tag into a Map, renders it to a bitmap and shows it in two previews. An image chosen
 * from the menu or dropped on the form becomes targetImg. UpdateMapImage turns it into mapImage
 * according to three checkboxes, then LoadNewImageOnMap writes that bitmap into the map through
 * MapConverter and reads it back, so the previews show what the map now holds. Each checkbox
 * change reruns those two steps in the same order, and the Map property exposes the edited map.
 */
using Substrate;
using Substrate.Data;
using Substrate.Nbt;

using MCCToolChest.model;
using MCCToolChest.utils;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace MCCToolChest.forms
{
    public partial class MapManager : Form
    {
        /// <summary>
        /// Dropped files are matched on their lower-cased extension, so "photo.JPG" gives ".jpg"
        /// and is accepted.
        /// </summary>
        private List<string> imageExtensions;
        private ImageUtils imageUtils = new ImageUtils();

        /// <summary>
        /// Holds the last image loaded from disk, or null until one is loaded; UpdateMapImage does
        /// nothing while it is null.
        /// </summary>
        private Bitmap targetImg;
        private byte[] bitmapData;
        private Map map;
        /// <summary>
        /// Before conversion this is the source bitmap for the map; after LoadNewImageOnMap it is
        /// the map rendered back to a bitmap.
        /// </summary>
        private Bitmap mapImage;

        public MapManager(TagNode mapNode)
        {
            InitializeComponent();
            // LoadMap must run before the previews are assigned because it is what fills mapImage.
            LoadMap(mapNode);
            exportedImage.Image = mapImage;
            exampleImage.Image = mapImage;
            
            this.AllowDrop = true;
            this.imageExtensions = new List<string>(){ 
                ".png",
                ".bmp",
                ".jpg",
                ".jpeg"
            };
            this.DragEnter += new DragEventHandler(mapManager_DragEnter);
            this.DragDrop += new DragEventHandler(mapManager_DragDrop);
            // Unchecking fires each CheckedChanged handler. With no targetImg, UpdateMapImage does
            // nothing, so LoadNewImageOnMap only passes the loaded map's bitmap back through the
            // converter.
            SetCheckboxes();
        }

        #region Drag and drop

        private void mapManager_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only file drops get the Copy effect; other data formats leave Effect as it was.
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void mapManager_DragDrop(object sender, DragEventArgs e)
        {
            string[] filePaths = (string[]) e.Data.GetData(DataFormats.FileDrop);
            if (filePaths.Length > 0)
            {
                // Only the first dropped file is used, and a file with an unlisted extension is
                // ignored without any message.
                string firstPath = (string) filePaths[0];
                string extension = Path.GetExtension(firstPath);
                if (imageExtensions.Contains(extension.ToLower()))
                {
                    UpdateTargetImage(firstPath);
                }
            }
        }
        #endregion

        #region User actions
        private void importImage_Click(object sender, EventArgs e)
        {
            string title = "Select image";
            string file = FileUtils.FilePathFromOpenDialog(Constants.DOCUMENTS_FOLDER, title, null, null);
            // A blank path returned by the dialog leaves the image and the map unchanged.
            if (!String.IsNullOrWhiteSpace(file))
            {
                UpdateTargetImage(file);
            }
        }

        private void exportMap_Click(object sender, EventArgs e)
        {
            string title = "Export current map";
            string file = FileUtils.FilePathFromSaveDialog(Constants.DOCUMENTS_FOLDER, title, null, null);
            if (!String.IsNullOrWhiteSpace(file))
            {
                try
                {
                    imageUtils.SaveImage(map, file);
                }
                catch (Exception ex)
                {
                    // An export error is reported in a message box, and the dialog stays open with
                    // the map unchanged.
                    MessageBox.Show("Export failed now, please try again." + Environment.NewLine + ex.Message, "Export failed!");
                }
            }
        }

        #endregion

        #region Private methods
        private void UpdateTargetImage(string file)
        {
            if (!String.IsNullOrWhiteSpace(file))
            {
                targetImg = new Bitmap(file);
                // The checkboxes are set before mapImage is built because UpdateMapImage reads
                // them; changing them may also fire their handlers, which run the same rebuild
                // with the new targetImg.
                EnableOrDisableButtonsAccordingToImageSize();

                // Images that fit within 128 x 128 are shown unscaled in the centred preview;
                // larger ones are scaled down first.
                if (targetImg.Width <= 128 && targetImg.Height <= 128)
                {
                    importedImage.Image = targetImg;
                }
                else
                {
                    importedImage.Image = imageUtils.ResizeWithPerspective(targetImg, enlargeTargetImage.Checked);
                }

                UpdateMapImage();
                LoadNewImageOnMap();

                // For example, a 300 by 200 image shows "300 x 200 px".
                targetSize.Text = targetImg.Width + " x " + targetImg.Height + " px";
            }
        }

        private void UpdateMapImage()
        {
            if (targetImg != null)
            {
                //Replicate the image to get full coverage if the user wants 
                //just a part of the things actually copied
                if (useSmallerImage.Checked &&
                    targetImg.Width <= 128 &&
                    targetImg.Height <= 128)
                {
                    mapImage = imageUtils.CopySmallerImage(targetImg);
                    return;
                }

                // Only one resize route runs, and keepSizeRatio takes priority over
                // enlargeTargetImage.
                if (keepSizeRatio.Checked)
                {
                    mapImage = imageUtils.ResizeWithPerspective(targetImg, enlargeTargetImage.Checked);
                }
                else if (enlargeTargetImage.Checked)
                {
                    mapImage = imageUtils.EnlargeImage(targetImg, 128, 128);
                }
                else
                {
                    mapImage = GetResizedImage(targetImg);
                }

                //Grow it if it's smaller than 128 x 128 to full cover the map
                if (mapImage.Width < 128 ||
                    mapImage.Height < 128)
                {
                    mapImage = imageUtils.CopySmallerImage(mapImage);
                }
            }
        }

        private void LoadNewImageOnMap()
        {
            MapConverter converter = new MapConverter();
            // The bitmap is written into the map and then read back, so the previews show the
            // map's own colours rather than the source pixels.
            converter.BitmapToMap(map, (Bitmap) mapImage);
            mapImage = converter.MapToBitmap(map);

            exampleImage.Image = mapImage;
            exportedImage.Image = mapImage;
        }

        public bool ThumbnailCallback()
        {
            return true;
        }

        private Bitmap GetResizedImage(Bitmap image)
        {
            Image.GetThumbnailImageAbort thumbnailCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
            // The image is stretched to exactly 128 x 128 whatever its shape, so 300 x 200 is
            // distorted to a square.
            return (Bitmap) image.GetThumbnailImage(128, 128, thumbnailCallback, new IntPtr());
        }
        #endregion

        #region Events

        private void LoadMap(TagNode mapNode)
        {
            map = new Map();
            // The Map returned by LoadTree replaces the empty instance created just above.
            map = map.LoadTree(mapNode);
            MapConverter converter = new MapConverter();
            mapImage = converter.MapToBitmap(map);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Every image or checkbox change has already been written into map, so OK needs no
            // further conversion step.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        
        private void MapManager_Load(object sender, EventArgs e)
        {
            this.Icon = MCCToolChest.Properties.Resources.wrench_small_gray;
        }

        private void keepSizeRatio_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox handler rebuilds mapImage from targetImg and then writes it into the
            // map, in that order.
            UpdateMapImage();
            LoadNewImageOnMap();
        }

        private void useSmallerImage_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMapImage();
            LoadNewImageOnMap();
        }

        private void enlargeTargetImage_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMapImage();
            LoadNewImageOnMap();
        }
        #endregion

        #region Cleanup
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code generated by Windows form designer
        private void SetCheckboxes()
        {
            keepSizeRatio.Checked = false;
            keepSizeRatio.Enabled = false;

            useSmallerImage.Checked = false;
            useSmallerImage.Enabled = false;

            enlargeTargetImage.Checked = false;
            enlargeTargetImage.Enabled = false;
        }

        private void EnableOrDisableButtonsAccordingToImageSize()
        {
            // Keep size ratio is checked and enabled only for non-square images: 200 x 100 turns
            // it on, while 64 x 64 turns it off.
            bool shouldKeepSize = targetImg.Width != targetImg.Height;
            keepSizeRatio.Checked = shouldKeepSize;
            keepSizeRatio.Enabled = shouldKeepSize;

            // Use smaller applies only when both sides are 128 or less, the same limit
            // UpdateMapImage checks.
            bool shouldUseSmall = targetImg.Width <= 128 &&
                                  targetImg.Height <= 128;
            useSmallerImage.Checked = shouldUseSmall;
            useSmallerImage.Enabled = shouldUseSmall;

            // The enlarge option becomes usable once any image is loaded, but its checked state is
            // left as it was.
            enlargeTargetImage.Enabled = true;
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox exportedImage;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem messageParam;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolStripMenuItem exportMap;
        private System.Windows.Forms.PictureBox importedImage;
        private System.Windows.Forms.PictureBox exampleImage;
        private System.Windows.Forms.CheckBox keepSizeRatio;
        private System.Windows.Forms.CheckBox useSmallerImage;
        private System.Windows.Forms.CheckBox enlargeTargetImage;
        private System.Windows.Forms.Label exportedImageSize;
        private System.Windows.Forms.Label targetSize;

        /// <summary>
        /// Reads and writes the same field that LoadMap and LoadNewImageOnMap update.
        /// </summary>
        public Substrate.Data.Map Map { get => map; set => map = value; }

        /// <summary>
        /// The designer sets all three checkboxes to checked, but SetCheckboxes in the constructor
        /// overrides this straight afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.exampleImage = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.messageParam = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMap = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.exportedImage = new System.Windows.Forms.PictureBox();
            this.importedImage = new System.Windows.Forms.PictureBox();
            this.keepSizeRatio = new System.Windows.Forms.CheckBox();
            this.useSmallerImage = new System.Windows.Forms.CheckBox();
            this.enlargeTargetImage = new System.Windows.Forms.CheckBox();
            this.exportedImageSize = new System.Windows.Forms.Label();
            this.targetSize = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.exampleImage)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportedImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedImage)).BeginInit();
            this.SuspendLayout();
            //
            // exampleImage
            //
            this.exampleImage.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.exampleImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.exampleImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.exampleImage.Location = new System.Drawing.Point(16, 199);
            this.exampleImage.Name = "exampleImage";
            this.exampleImage.Size = new System.Drawing.Size(384, 384);
            this.exampleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.exampleImage.TabIndex = 0;
            this.exampleImage.TabStop = false;
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.messageParam, this.exportMap });
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(414, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            //
            // messageParam
            //
            this.messageParam.Name = "messageParam";
            this.messageParam.Size = new System.Drawing.Size(96, 20);
            this.messageParam.Text = "Import image";
            this.messageParam.Click += new System.EventHandler(this.importImage_Click);
            //
            // exportMap
            //
            this.exportMap.Name = "exportMap";
            this.exportMap.Size = new System.Drawing.Size(88, 20);
            this.exportMap.Text = "Export image";
            this.exportMap.Click += new System.EventHandler(this.exportMap_Click);
            //
            // button1
            //
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(241, 589);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            // button2
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 589);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // exportedImage
            //
            this.exportedImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.exportedImage.Location = new System.Drawing.Point(272, 43);
            this.exportedImage.Name = "exportedImage";
            this.exportedImage.Size = new System.Drawing.Size(128, 128);
            this.exportedImage.TabIndex = 6;
            this.exportedImage.TabStop = false;
            //
            // importedImage
            //
            this.importedImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.importedImage.Location = new System.Drawing.Point(16, 43);
            this.importedImage.Name = "importedImage";
            this.importedImage.Size = new System.Drawing.Size(128, 128);
            this.importedImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.importedImage.TabIndex = 7;
            this.importedImage.TabStop = false;
            //
            // checkBox1
            //
            this.keepSizeRatio.AutoSize = true;
            this.keepSizeRatio.Checked = true;
            this.keepSizeRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.keepSizeRatio.Location = new System.Drawing.Point(158, 43);
            this.keepSizeRatio.Name = "checkBox1";
            this.keepSizeRatio.Size = new System.Drawing.Size(113, 17);
            this.keepSizeRatio.TabIndex = 8;
            this.keepSizeRatio.Text = "Keep size ratio";
            this.keepSizeRatio.UseVisualStyleBackColor = true;
            this.keepSizeRatio.CheckedChanged += new System.EventHandler(this.keepSizeRatio_CheckedChanged);
            //
            // checkBox2
            //
            this.useSmallerImage.AutoSize = true;
            this.useSmallerImage.Checked = true;
            this.useSmallerImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.useSmallerImage.Location = new System.Drawing.Point(158, 66);
            this.useSmallerImage.Name = "checkBox2";
            this.useSmallerImage.Size = new System.Drawing.Size(77, 17);
            this.useSmallerImage.TabIndex = 9;
            this.useSmallerImage.Text = "Use smaller";
            this.useSmallerImage.UseVisualStyleBackColor = true;
            this.useSmallerImage.CheckedChanged += new System.EventHandler(this.useSmallerImage_CheckedChanged);
            //
            // checkBox3
            //
            this.enlargeTargetImage.AutoSize = true;
            this.enlargeTargetImage.Checked = true;
            this.enlargeTargetImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enlargeTargetImage.Location = new System.Drawing.Point(158, 89);
            this.enlargeTargetImage.Name = "checkBox3";
            this.enlargeTargetImage.Size = new System.Drawing.Size(76, 17);
            this.enlargeTargetImage.TabIndex = 10;
            this.enlargeTargetImage.Text = "to max 128";
            this.enlargeTargetImage.UseVisualStyleBackColor = true;
            this.enlargeTargetImage.CheckedChanged += new System.EventHandler(this.enlargeTargetImage_CheckedChanged);
            //
            // label1
            //
            this.targetSize.Location = new System.Drawing.Point(13, 174);
            this.targetSize.Name = "label1";
            this.targetSize.Size = new System.Drawing.Size(131, 12);
            this.targetSize.TabIndex = 11;
            this.targetSize.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // label2
            //
            this.exportedImageSize.Location = new System.Drawing.Point(269, 174);
            this.exportedImageSize.Name = "label2";
            this.exportedImageSize.Size = new System.Drawing.Size(131, 12);
            this.exportedImageSize.TabIndex = 12;
            this.exportedImageSize.Text = "128 x 128 px";
            this.exportedImageSize.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // MapManager
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(414, 619);
            this.Controls.Add(this.exportedImageSize);
            this.Controls.Add(this.targetSize);
            this.Controls.Add(this.enlargeTargetImage);
            this.Controls.Add(this.useSmallerImage);
            this.Controls.Add(this.keepSizeRatio);
            this.Controls.Add(this.importedImage);
            this.Controls.Add(this.exportedImage);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.exampleImage);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Map manager";
            this.Load += new System.EventHandler(this.MapManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.exampleImage)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportedImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importedImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
