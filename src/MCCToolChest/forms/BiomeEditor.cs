/*
 * Dialog for editing a chunk's biome byte array. The caller's array is kept by reference while
 * biomeUI edits a clone, and only OK copies the clone back into it element by element, so Cancel
 * leaves the caller's data unchanged. The list of known biomes and the two selectors pick the
 * left-button and right-button biomes: a list click or a biome picked in biomeUI sets a selector,
 * and the selectors' change handlers pass the id on to biomeUI. The copy button toggles biomeUI's
 * copy mode and tints itself while that mode is on.
 */
using MCCToolChest.comparer;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.forms
{
    public partial class BiomeEditor : Form
    {
        /// <summary>
        /// Starts at -1, which matches no column index, so the first header click always sorts
        /// ascending.
        /// </summary>
        private int sortColumn = -1;            // which column is currently sorted by

        byte copyBiome, pasteBiome;             // the selected biomes
        /// <summary>
        /// Captured before any toggle so the button can go back to its normal color after copy mode
        /// ends.
        /// </summary>
        Color buttonColor;                      // the default button color of the copyBiome button
        byte[] biomes;                          // list of biomes

        public BiomeEditor()
        {
            InitializeComponent();
            PopulateListView();
        }

        /// <summary>
        /// InitializeComponent must run first because it creates every control that the later lines
        /// use.
        /// </summary>
        public BiomeEditor(byte[] biomes, int chunkX, int chunkZ)
        {
            InitializeComponent();

            // the biomes array
            this.biomes = biomes;
            // biomeUI gets a clone so that its edits reach the caller's array only through
            // SetBiomes when OK is pressed.
            PopulateListView();

            // set up the biome ui 
            biomeUI.Biomes = (byte[])biomes.Clone();
            biomeUI.ChunkX = chunkX;
            biomeUI.ChunkZ = chunkZ;
        }

        private void PopulateListView()
        {
            // list of all biomes
            PopulateListView(biomesListView, Constants.biomeList);

            // set the left & right biome ui states
            biomeUI.LeftBiome = copyBiome;
            // copyBiome and pasteBiome are never assigned here, so both sides start from their
            // default value of 0.
            biomeUI.RightBiome = pasteBiome;

            // biome selector setup
            biomeSelectorLeft.Biome = copyBiome;
            biomeSelectorRight.Biome = pasteBiome;
            buttonColor = copyBiomeButton.BackColor;
        }

        /// <summary>
        /// Runs from the Load handler, not the constructor. The delays are in milliseconds, so a
        /// tip opens after 0.5 s and stays up for 5 s.
        /// </summary>
        private void setupToolTips()
        {
            toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 200;
            toolTip1.ShowAlways = true;

            toolTip1.SetToolTip(copyBiomeButton, "Select biome to copy with the right-click mouse button\nApply biome area by pressing left-click mouse button.");
            toolTip1.SetToolTip(biomeSelectorLeft, "Copy Biome");
            toolTip1.SetToolTip(biomeSelectorRight, "Paste Biome");
        }


        /// <summary>
        /// Returns the same array that was passed in, which holds the edits after OK.
        /// </summary>
        public byte[] Biomes { get { return this.biomes; } set { this.biomes = value; } }

        #region private functions
        private void PopulateListView(ListView listView, Dictionary<int, Biome> biomes)
        {
            // clear the view
            listView.Items.Clear();

            // add items to list
            foreach (var biome in biomes.Values)
            {
                ListViewItem li = new ListViewItem();
                // The Id is shown in hexadecimal, so Id 12 appears as "C". The Biome object goes
                // in Tag so that clicks can read its Id back.
                li.Text = biome.Id.ToString("X").ToUpper();
                li.SubItems.Add(biome.Name);
                li.Tag = biome;

                listView.Items.Add(li);
            }
        }
        #endregion

        #region control events
        private void CopyBiomeButton_Click(object sender, EventArgs e)
        {
            biomeUI.CopyBiomeActive = !biomeUI.CopyBiomeActive;
            // Aquamarine marks copy mode as on; turning it off restores the color saved in
            // buttonColor.
            copyBiomeButton.BackColor = (biomeUI.CopyBiomeActive == true) ? Color.Aquamarine : buttonColor;
        }

        private void BiomeForm_Load(object sender, EventArgs e)
        {
            setupToolTips();
            Icon = MCCToolChest.Properties.Resources.biomes_icon;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            SetBiomes();
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Copies element by element into the existing array instead of replacing it, so the
        /// caller's reference sees the new values. Each index must exist in biomeUI.Biomes, which
        /// is a clone of the same length.
        /// </summary>
        private void SetBiomes()
        {
            for (int i = 0; i < biomes.Length; i++)
            {
                biomes[i] = biomeUI.Biomes[i];
            }
        }

        private void ListView_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = Point.Empty;
            p = biomesListView.PointToClient(new Point(e.X, e.Y));
            // MouseEventArgs coordinates are already relative to the list, so they are passed
            // straight to GetItemAt.
            ListViewItem lwi = biomesListView.GetItemAt(e.X, e.Y);

            // unselect selected items
            foreach (ListViewItem item in biomesListView.SelectedItems)
            {
                item.Selected = false;
            }

            if (lwi != null)
            {
                lwi.Selected = true;
                Biome biome = lwi.Tag as Biome;

                // The left button sets the left selector; any other button, right or middle, sets
                // the right one.
                if (e.Button == MouseButtons.Left)
                {
                    // left mouse button = left biome
                    biomeSelectorLeft.Biome = biome.Id;
                }
                else
                {
                    // other mouse buttons = right biome
                    biomeSelectorRight.Biome = biome.Id;
                }
            }
        }

        private void BiomeSelectorLeft_BiomeChanged(object sender, EventArgs e)
        {
            BiomeChangedEventArgs args = e as BiomeChangedEventArgs;
            // The cast uses as, so it relies on the selector always raising BiomeChangedEventArgs.
            biomeUI.LeftBiome = args.Biome;
        }

        private void BiomeSelectorRight_BiomeChanged(object sender, EventArgs e)
        {
            BiomeChangedEventArgs args = e as BiomeChangedEventArgs;
            biomeUI.RightBiome = args.Biome;
        }

        private void BiomeUI_BiomeCopied(object sender, EventArgs e)
        {
            var args = e as BiomeCopiedEventArgs;
            ParseBiomeCopiedArgs(args);
            // Restores the button's normal color once biomeUI reports a picked biome.
            copyBiomeButton.BackColor = buttonColor;
        }

        private void ParseBiomeCopiedArgs(BiomeCopiedEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // left button = left biome
                biomeSelectorLeft.Biome = e.Biome;
            }
            else
            {
                // other buttons = right biome
                biomeSelectorRight.Biome = e.Biome;
            }
        }

        private void ListView_ColumnClicked(object sender, ColumnClickEventArgs e)
        {
            // A new column sorts ascending and a repeat click flips the order. For example,
            // clicking column 1 twice gives ascending, then descending.
            if (e.Column != sortColumn)
            {
                // set new column
                sortColumn = e.Column;
                // sort asc
                biomesListView.Sorting = SortOrder.Ascending;
            }
            else
            {
                // reverse the current sort
                if (biomesListView.Sorting == SortOrder.Ascending)
                {
                    // Only the order flips here; sortColumn stays the same.
                    biomesListView.Sorting = SortOrder.Descending;
                }
                else
                {
                    biomesListView.Sorting = SortOrder.Ascending;
                }
            }

            // sort it
            biomesListView.Sort();
            // Set the ListViewItemSorter property to a new ListViewItemComparer object.
            this.biomesListView.ListViewItemSorter = new ListViewItemComparer(e.Column, biomesListView.Sorting);
        }

        /// <summary>
        /// Frees the components container, which owns the two context menus created in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
