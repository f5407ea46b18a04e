/*
 * A window that shows a map of one dimension and keeps the chunk selection in step with the main
 * form. The constructor builds the controls, binds the dimension list to the combo box and
 * subscribes to the main form's ChunkSelected and ReloadMap events, which are removed again when
 * the window closes. Picking a dimension, or a reload from the main form, rebuilds the panel's
 * data. A chunk chosen in the main form is converted from region and index into panel coordinates,
 * and a chunk chosen on the panel is raised again through this form's own ChunkSelected event.
 */
namespace MCCToolChest.forms {

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using StringLookup;
    using MCCToolChest.controls;
    using MCCToolChest.events;
    using MCCToolChest.model;
    using MCCToolChest.Properties;
    using MCCToolChest.utils;

    public class DimensionMap : Form {

        [method:System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DimensionMap(MainForm parentForm) {
            // InitializeComponent must run first because SetupForm configures comboBox1, and
            // mainForm must be set before SetupForm subscribes to its events.
            InitializeComponent();
            mainForm = parentForm;
            SetupForm();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetupForm() {
            comboBox1.ValueMember = StringTable.Get(8358);
            comboBox1.DisplayMember = StringTable.Get(8368);
            // The combo box's items come from Constants.dimensionNames through a BindingSource,
            // and UpdateTheMap casts each selected item to KeyValuePair<string, string>.
            comboBox1.DataSource = new BindingSource(Constants.dimensionNames, null);
            // These subscriptions let the main form hold a reference to this window until
            // OnDimensionMapFormClosed removes them.
            mainForm.ChunkSelected += HandleChunkSelectedArgs;
            mainForm.ReloadMap += OnMainReloadMap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnMainReloadMap(object b, EventArgs c) {
            UpdateTheMap();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDimensionMapFormClosed(object b, FormClosedEventArgs c) {
            // Removes exactly the two handlers added in SetupForm, so a closed window no longer
            // reacts to the main form.
            mainForm.ChunkSelected -= HandleChunkSelectedArgs;
            mainForm.ReloadMap -= OnMainReloadMap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnShowGridCheckedChanged(object b, EventArgs c) {
            dimensionPanel1.ShowGrid = checkBox1.Checked;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DimensionMap_Load(object b, EventArgs c) {
            Icon = Resources.GetAppIcon();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateTheMap() {
            // Each reload builds fresh working data from the selected dimension and the current
            // folder. Nothing from the previous map is reused.
            // The item is read rather than SelectedValue, which is the key only where ValueMember
            // names the entry's key member.
            String dimensionName = ((KeyValuePair<string, string>)comboBox1.SelectedItem).Key;
            DimensionWorkingData p = new DimensionWorkingData(dimensionName, Working.GetCurrentFolder());
            dimensionPanel1.DimensionData = p;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDimensionPanelChunkSelected(object b, EventArgs c) {
            // The sender passed on is this form rather than the panel, and arguments of any other
            // type reach subscribers as null.
            OnChunkSelected(this, c as ChunkSelectedEventArgs);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void HandleChunkSelectedArgs(object b, EventArgs c) {
            ChunkSelectedEventArgs e = c as ChunkSelectedEventArgs;
            // The shift amounts depend only on the dimension: yOffset defaults to 5 and offset to
            // 27, and two dimension strings override them with 23 and 9, or 0 and 32.
            int yOffset = 5;
            if (e.Dimension == StringTable.Get(9742)) {
                yOffset = 23;
            } else if (e.Dimension == StringTable.Get(9756)) {
                yOffset = 0;
            }
            int offset = 27;
            if (e.Dimension == StringTable.Get(9742)) {
                offset = 9;
            } else if (e.Dimension == StringTable.Get(9756)) {
                offset = 32;
            }
            if (e != null) {
                // The index is split into a column of index % 32 and a row of index / 32, so index
                // 70 gives x 6 and y 2; with the default offset and the region matching string
                // 9892, that becomes x 33 and y 29.
                int x = e.ChunkIndex % 32;
                int y = e.ChunkIndex / 32;
                // Each of the four regions moves x and y either forward by offset or back by
                // yOffset; a region matching none of them leaves the local coordinates unchanged.
                if (e.Region == StringTable.Get(9892)) {
                    x += offset;
                    y += offset;
                } else if (e.Region == StringTable.Get(9812)) {
                    x += offset;
                    y -= yOffset;
                } else if (e.Region == StringTable.Get(9852)) {
                    x -= yOffset;
                    y += offset;
                } else if (e.Region == StringTable.Get(9768)) {
                    x -= yOffset;
                    y -= yOffset;
                }
                dimensionPanel1.SetChunkSelected(x, y);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnChunkSelected(object sender, ChunkSelectedEventArgs e) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot lead to a call on null.
            EventHandler handler = ChunkSelected;
            if (handler != null) {
                handler(this, e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDimensionChanged(object b, EventArgs c) {
            // After the rebuild, focus moves from the combo box to the map panel.
            UpdateTheMap();
            dimensionPanel1.Focus();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSaveImageToolStripMenuItemClick(object b, EventArgs c) {
            string filter = StringTable.Get(30544);
            String imagePath = FileUtils.ShowSaveFileDialog(StringTable.Get(11728), filter, null, null);
            // An empty or whitespace path saves nothing, and a failure while writing is shown in a
            // message box with the exception text instead of propagating.
            if (!string.IsNullOrWhiteSpace(imagePath)) {
                try {
                    SaveImage(dimensionPanel1.Map, imagePath);
                } catch (Exception f) {
                    MessageBox.Show(StringTable.Get(30616) + Environment.NewLine + f.Message, StringTable.Get(30674));
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveImage(Bitmap mapImage, string imagePath) {
            // The same path check applies to direct callers of this public method; the bitmap is
            // always written as PNG, whatever extension the path has.
            if (!string.IsNullOrWhiteSpace(imagePath)) {
                mapImage.Save(imagePath, ImageFormat.Png);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The main form whose events this window subscribes to; it is set once in the constructor.
        /// </summary>
        private MainForm mainForm;
        private System.ComponentModel.IContainer components = null;
        private MapDimension dimensionPanel1;
        private CheckBox checkBox1;
        private Label label1;
        private ComboBox comboBox1;
        private Button button1;

        /// <summary>
        /// Creates, positions and wires the controls; checkBox1 starts checked, matching
        /// dimensionPanel1.ShowGrid set to true, so the grid toggle and the panel agree before any
        /// click.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.dimensionPanel1 = new MCCToolChest.controls.MapDimension();
            this.SuspendLayout();
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(181, 14);
            this.checkBox1.Name = StringTable.Get(30704);
            this.checkBox1.Size = new System.Drawing.Size(109, 17);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.TabStop = false;
            this.checkBox1.Text = StringTable.Get(30728);
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.OnShowGridCheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = StringTable.Get(8190);
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = StringTable.Get(25506);
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(65, 10);
            this.comboBox1.Name = StringTable.Get(25590);
            this.comboBox1.Size = new System.Drawing.Size(89, 21);
            this.comboBox1.TabIndex = 5;
            this.comboBox1.TabStop = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.OnDimensionChanged);
            this.button1.Location = new System.Drawing.Point(307, 10);
            this.button1.Name = StringTable.Get(30762);
            this.button1.Size = new System.Drawing.Size(48, 22);
            this.button1.TabIndex = 7;
            this.button1.TabStop = false;
            this.button1.Text = StringTable.Get(30794);
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnSaveImageToolStripMenuItemClick);
            this.dimensionPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dimensionPanel1.ChunkEntries = null;
            this.dimensionPanel1.DimensionData = null;
            this.dimensionPanel1.Location = new System.Drawing.Point(2, 44);
            this.dimensionPanel1.Name = StringTable.Get(30810);
            this.dimensionPanel1.ShowGrid = true;
            this.dimensionPanel1.Size = new System.Drawing.Size(554, 567);
            this.dimensionPanel1.TabIndex = 0;
            this.dimensionPanel1.ChunkSelected += new System.EventHandler(this.OnDimensionPanelChunkSelected);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 612);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.dimensionPanel1);

            this.Name = StringTable.Get(30840);
            this.Text = StringTable.Get(30868);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnDimensionMapFormClosed);
            this.Load += new System.EventHandler(this.DimensionMap_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Raised with the panel's ChunkSelectedEventArgs whenever a chunk is selected on the map
        /// panel.
        /// </summary>
        public event EventHandler ChunkSelected;

    }
}
