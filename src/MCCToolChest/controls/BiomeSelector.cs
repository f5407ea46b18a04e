/*
 * A user control with a bordered 26 x 26 picture and a label beside it. Setting Biome looks the id
 * up in Constants.biomeList and shows the BiomeImageManager image keyed "biome_" plus the id, with
 * the id and name in the label. BiomeChanged is raised after every set, found or not.
 */
using System;
using System.Windows.Forms;
using MCCToolChest.controllers;
using MCCToolChest.events;
using MCCToolChest.model;

//Shows the colour and name of the biome chosen for one mouse button.

namespace MCCToolChest.controls
{
    public class BiomeSelector : UserControl
    {
        public event EventHandler BiomeChanged; //Raised with BiomeChangedEventArgs whenever Biome is set.

        int biome;
        PictureBox biomeImage;
        Label biomeName;

        public BiomeSelector()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.biomeImage = new PictureBox();
            this.biomeName = new Label();
            this.SuspendLayout();
            // 
            // biomeImage
            // 
            this.biomeImage.BorderStyle = BorderStyle.FixedSingle;
            this.biomeImage.Location = new System.Drawing.Point(0, 0);
            this.biomeImage.Size = new System.Drawing.Size(26, 26);
            // 
            // biomeName
            // 
            this.biomeName.AutoSize = true;
            this.biomeName.Location = new System.Drawing.Point(32, 6);
            // 
            // BiomeSelector
            // 
            this.Controls.Add(this.biomeImage);
            this.Controls.Add(this.biomeName);
            this.Size = new System.Drawing.Size(179, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Gets or sets the biome id; an id with no biome (such as 1000) shows nothing.
        /// </summary>
        public int Biome
        {
            get { return biome; }
            set
            {
                // The value is stored before the lookup, so the getter returns an unknown id as it
                // was set.
                biome = value;

                Biome entry;
                if (Constants.biomeList != null && Constants.biomeList.TryGetValue(biome, out entry))
                {
                    biomeImage.Image = BiomeImageManager.BiomeImages.Images["biome_" + entry.Id];
                    // x2 writes the id as two lowercase hex digits: id 12 shows as "(0c)" followed
                    // by the name.
                    biomeName.Text = String.Format("({0:x2}) {1}", entry.Id, entry.Name);
                }
                else
                {
                    biomeImage.Image = null;
                    biomeName.Text = "";
                }

                // The event fires even when the value did not change, so setting Biome from a
                // handler would run again.
                if (BiomeChanged != null)
                    BiomeChanged(this, new BiomeChangedEventArgs(biome));
            }
        }
    }
}
