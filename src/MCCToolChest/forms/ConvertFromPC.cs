/*
 * Dialog that gathers the options for converting a PC world: the source folder, which dimensions
 * to convert, biome and block replacement lists, and entity and validation flags. The constructor
 * loads the saved FROM_PC biome and block lists and the last used folder through Utils. The
 * assignment buttons edit those lists in sub-dialogs and save them right away. Convert checks the
 * folders, builds a ConvertParameters from the controls, saves the folder and closes with OK, so
 * callers read ConvertParameters only after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MCCToolChest.Forms;
using MCCToolChest.model;
using MCCToolChest.Properties;
using MCCToolChest.utils;

namespace MCCToolChest.forms
{
    public class ConvertFromPC : Form
    {
        /// <summary>
        /// Stays null until a Convert click passes validation, so after Cancel the getter returns
        /// null.
        /// </summary>
        private ConvertParameters convertParameters;
        /// <summary>
        /// Both lists start from the saved FROM_PC settings and are replaced only when an
        /// assignment dialog returns OK.
        /// </summary>
        private List<BiomeChange> lstBiomeChange;
        private List<BlockChange> lstBlockChange;
        private IContainer components;
        private GroupBox GbDimensions;
        private CheckBox CbEnd;
        private CheckBox CbNather;
        private CheckBox CbOverworld;
        private CheckBox CbReplaceBiomes;
        private Button BtBiomeAssign;
        private Button btBlockAssign;
        private CheckBox cbReplaceBlocks;
        private Button BtCancel;
        private Button BtConvert;
        private Label label1;
        private TextBox TbPCFolder;
        private Button btSetPCFolder;
        private GroupBox groupBox1;
        private CheckBox cbEntities;
        private CheckBox cbTileEntities;
        private CheckBox cbValidateData;
        private CheckBox cbConvertNewGen;

        public ConvertParameters ConvertParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return convertParameters; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConvertFromPC()
        {
            // Must run first, because the following lines assign to controls that it creates.
            this.InitializeComponent();
            this.lstBiomeChange = Utils.ReadBiomeChanges(ConvertType.FROM_PC);
            this.lstBlockChange = Utils.ReadBlockChanges(ConvertType.FROM_PC);
            this.TbPCFolder.Text = Utils.ReadMCPCFolder();
            this.cbValidateData.Checked = false;
            this.cbTileEntities.Checked = true;
            this.cbEntities.Checked = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtBiomeAssign_Click(object sender, EventArgs e)
        {
            BiomeAssignment biomeAssignment = new BiomeAssignment(this.lstBiomeChange);
            // On any result other than OK the current list is kept and nothing is saved.
            if (biomeAssignment.ShowDialog((IWin32Window)this) == DialogResult.OK)
            {
                this.lstBiomeChange = biomeAssignment.BiomeList;
                Utils.SaveBiomeChanges(ConvertType.FROM_PC, this.lstBiomeChange);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btBlockAssign_Click(object sender, EventArgs e)
        {
            // The ConvertType is passed along with the list, unlike the biome dialog.
            BlockAssignment blockAssignment = new BlockAssignment(this.lstBlockChange, ConvertType.FROM_PC);
            if (blockAssignment.ShowDialog((IWin32Window)this) == DialogResult.OK)
            {
                this.lstBlockChange = blockAssignment.BlockList;
                Utils.SaveBlockChanges(ConvertType.FROM_PC, this.lstBlockChange);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtConvert_Click(object sender, EventArgs e)
        {
            // If validation fails the dialog stays open and any earlier parameters are left as
            // they were.
            if (!this.ValidateFolders(FileUtils.CheckFolderSep(this.TbPCFolder.Text)))
                return;
            this.convertParameters = new ConvertParameters();
            this.convertParameters.ConvertOverworld = this.CbOverworld.Checked;
            this.convertParameters.ConvertNether = this.CbNather.Checked;
            this.convertParameters.ConvertTheEnd = this.CbEnd.Checked;
            this.convertParameters.ReplaceBiomes = this.CbReplaceBiomes.Checked;
            // The same list instances held by the form are handed over, not copies.
            this.convertParameters.BiomeChanges = this.lstBiomeChange;
            this.convertParameters.ReplaceBlocks = this.cbReplaceBlocks.Checked;
            this.convertParameters.BlockChanges = this.lstBlockChange;
            this.convertParameters.PCWorldFolder = FileUtils.CheckFolderSep(this.TbPCFolder.Text);
            this.convertParameters.ConvertTileEntities = this.cbTileEntities.Checked;
            this.convertParameters.ConvertEntities = this.cbEntities.Checked;
            this.convertParameters.DataValidation = this.cbValidateData.Checked;
            this.convertParameters.ConvertNewGen = this.cbConvertNewGen.Checked;
            // The folder is saved only after validation succeeds, so the next time the dialog
            // opens it shows the last folder that passed.
            Utils.SaveMCPCFolder(this.convertParameters.PCWorldFolder);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btSetPCFolder_Click(object sender, EventArgs e)
        {
            string str = this.SelectPCFolder();
            // A cancelled or empty selection leaves the text box unchanged.
            if (string.IsNullOrWhiteSpace(str))
                return;
            this.TbPCFolder.Text = FileUtils.CheckFolderSep(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SelectPCFolder()
        {
            string sFolder = string.Empty;
            string description = StringLookup.StringTable.GetString(29330);
            // When the save folder exists, the world picker is offered first. A game-world
            // selection is used directly, while any other OK selection falls back to the plain
            // folder browser. Cancelling the picker returns an empty string.
            if (Directory.Exists(Utils.GetMCSaveFolder()))
            {
                MCPCFolder mcpcFolder = new MCPCFolder(PCSelectDisplayType.Source);
                DialogResult dialogResult = mcpcFolder.ShowDialog((IWin32Window)this);
                if (dialogResult == DialogResult.OK)
                {
                    if (mcpcFolder.GetSelectionResult() == SelectionResult.MinecraftGame)
                        sFolder = mcpcFolder.PCWorldFolder;
                    else
                        sFolder = this.BrowseForFolder(description);
                }
            }
            else
            {
                sFolder = this.BrowseForFolder(description);
            }
            return sFolder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BrowseForFolder(string description)
        {
            // The browser starts from whatever path the text box holds now.
            string selectedFolder = FileUtils.OpenFolderDialog(this.TbPCFolder.Text, description);
            return selectedFolder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateFolders(string folder)
        {
            bool flag = true;
            var stringBuilder = new System.Text.StringBuilder();
            // Each dimension subfolder path is the normalized root plus a folder name taken from
            // the string table.
            string overworldFolder = FileUtils.CheckFolderSep(folder) + StringLookup.StringTable.GetString(9726);
            string netherFolder = FileUtils.CheckFolderSep(folder) + StringLookup.StringTable.GetString(9742);
            string endFolder = FileUtils.CheckFolderSep(folder) + StringLookup.StringTable.GetString(9756);
            // A missing root folder is reported alone, and the dimension checks are skipped
            // because they would all fail.
            if (!FileUtils.CheckFolderExists(folder))
            {
                flag = false;
                stringBuilder.AppendLine(StringLookup.StringTable.GetString(29514));
            }
            if (flag)
            {
                // Only dimensions whose box is checked must have a subfolder. For example, with
                // only Overworld checked, a missing Nether folder raises no error.
                if (this.CbOverworld.Checked && !FileUtils.CheckFolderExists(overworldFolder))
                    stringBuilder.AppendLine(StringLookup.StringTable.GetString(29562));
                if (this.CbNather.Checked && !FileUtils.CheckFolderExists(netherFolder))
                    stringBuilder.AppendLine(StringLookup.StringTable.GetString(29614));
                if (this.CbEnd.Checked && !FileUtils.CheckFolderExists(endFolder))
                    stringBuilder.AppendLine(StringLookup.StringTable.GetString(29664));
            }
            // All collected problems are shown together in a single message box.
            if (stringBuilder.Length > 0)
                MessageBox.Show(StringLookup.StringTable.GetString(29712) + Environment.NewLine + stringBuilder.ToString(), StringLookup.StringTable.GetString(29818));
            // The result depends only on whether any message was collected, so the earlier flag
            // value is overwritten.
            flag = stringBuilder.Length == 0;
            return flag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertFromPC_Load(object sender, EventArgs e)
        {
            // The application icon is set when the form loads.
            this.Icon = Resources.GetAppIcon();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container, if one was created, before the base Form
            // disposes.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Overworld, replace blocks, tile entities and entities start checked.
        /// Convert is the AcceptButton, so Enter runs the validation path. Cancel is the
        /// CancelButton with DialogResult.Cancel, so Escape closes without setting parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConvertFromPC));
            this.GbDimensions = new GroupBox();
            this.CbEnd = new CheckBox();
            this.CbNather = new CheckBox();
            this.CbOverworld = new CheckBox();
            this.CbReplaceBiomes = new CheckBox();
            this.BtBiomeAssign = new Button();
            this.btBlockAssign = new Button();
            this.cbReplaceBlocks = new CheckBox();
            this.BtCancel = new Button();
            this.BtConvert = new Button();
            this.label1 = new Label();
            this.TbPCFolder = new TextBox();
            this.btSetPCFolder = new Button();
            this.groupBox1 = new GroupBox();
            this.cbTileEntities = new CheckBox();
            this.cbEntities = new CheckBox();
            this.cbValidateData = new CheckBox();
            this.cbConvertNewGen = new CheckBox();
            this.GbDimensions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.GbDimensions.Controls.Add((Control)this.CbEnd);
            this.GbDimensions.Controls.Add((Control)this.CbNather);
            this.GbDimensions.Controls.Add((Control)this.CbOverworld);
            this.GbDimensions.Location = new System.Drawing.Point(12, 68);
            this.GbDimensions.Name = StringLookup.StringTable.GetString(28922);
            this.GbDimensions.Size = new System.Drawing.Size(125, 101);
            this.GbDimensions.TabIndex = 0;
            this.GbDimensions.TabStop = false;
            this.GbDimensions.Text = StringLookup.StringTable.GetString(28944);
            this.CbEnd.AutoSize = true;
            this.CbEnd.Location = new System.Drawing.Point(21, 76);
            this.CbEnd.Name = StringLookup.StringTable.GetString(28976);
            this.CbEnd.Size = new System.Drawing.Size(67, 17);
            this.CbEnd.TabIndex = 2;
            this.CbEnd.Text = StringLookup.StringTable.GetString(28996);
            this.CbEnd.UseVisualStyleBackColor = true;
            this.CbNather.AutoSize = true;
            this.CbNather.Location = new System.Drawing.Point(21, 49);
            this.CbNather.Name = StringLookup.StringTable.GetString(29014);
            this.CbNather.Size = new System.Drawing.Size(58, 17);
            this.CbNather.TabIndex = 1;
            this.CbNather.Text = StringLookup.StringTable.GetString(29034);
            this.CbNather.UseVisualStyleBackColor = true;
            this.CbOverworld.AutoSize = true;
            this.CbOverworld.Checked = true;
            this.CbOverworld.CheckState = CheckState.Checked;
            this.CbOverworld.Location = new System.Drawing.Point(21, 23);
            this.CbOverworld.Name = StringLookup.StringTable.GetString(29050);
            this.CbOverworld.Size = new System.Drawing.Size(74, 17);
            this.CbOverworld.TabIndex = 0;
            this.CbOverworld.Text = StringLookup.StringTable.GetString(29076);
            this.CbOverworld.UseVisualStyleBackColor = true;
            this.CbReplaceBiomes.AutoSize = true;
            this.CbReplaceBiomes.Location = new System.Drawing.Point(321, 75);
            this.CbReplaceBiomes.Name = StringLookup.StringTable.GetString(28890);
            this.CbReplaceBiomes.Size = new System.Drawing.Size(103, 17);
            this.CbReplaceBiomes.TabIndex = 1;
            this.CbReplaceBiomes.Text = StringLookup.StringTable.GetString(25060);
            this.CbReplaceBiomes.UseVisualStyleBackColor = true;
            this.BtBiomeAssign.Location = new System.Drawing.Point(321, 93);
            this.BtBiomeAssign.Name = StringLookup.StringTable.GetString(28870);
            this.BtBiomeAssign.Size = new System.Drawing.Size(87, 23);
            this.BtBiomeAssign.TabIndex = 2;
            this.BtBiomeAssign.Text = StringLookup.StringTable.GetString(17502);
            this.BtBiomeAssign.UseVisualStyleBackColor = true;
            this.BtBiomeAssign.Click += new EventHandler(this.BtBiomeAssign_Click);
            this.btBlockAssign.Location = new System.Drawing.Point(321, 146);
            this.btBlockAssign.Name = StringLookup.StringTable.GetString(28818);
            this.btBlockAssign.Size = new System.Drawing.Size(87, 23);
            this.btBlockAssign.TabIndex = 4;
            this.btBlockAssign.Text = StringLookup.StringTable.GetString(17584);
            this.btBlockAssign.UseVisualStyleBackColor = true;
            this.btBlockAssign.Click += new EventHandler(this.btBlockAssign_Click);
            this.cbReplaceBlocks.AutoSize = true;
            this.cbReplaceBlocks.Checked = true;
            this.cbReplaceBlocks.CheckState = CheckState.Checked;
            this.cbReplaceBlocks.Location = new System.Drawing.Point(321, 128);
            this.cbReplaceBlocks.Name = StringLookup.StringTable.GetString(26208);
            this.cbReplaceBlocks.Size = new System.Drawing.Size(101, 17);
            this.cbReplaceBlocks.TabIndex = 3;
            this.cbReplaceBlocks.Text = StringLookup.StringTable.GetString(28838);
            this.cbReplaceBlocks.UseVisualStyleBackColor = true;
            this.BtCancel.DialogResult = DialogResult.Cancel;
            this.BtCancel.Location = new System.Drawing.Point(418, 207);
            this.BtCancel.Name = StringLookup.StringTable.GetString(24954);
            this.BtCancel.Size = new System.Drawing.Size(75, 23);
            this.BtCancel.TabIndex = 5;
            this.BtCancel.Text = StringLookup.StringTable.GetString(13022);
            this.BtCancel.UseVisualStyleBackColor = true;
            this.BtConvert.Location = new System.Drawing.Point(332, 207);
            this.BtConvert.Name = StringLookup.StringTable.GetString(12288);
            this.BtConvert.Size = new System.Drawing.Size(75, 23);
            this.BtConvert.TabIndex = 6;
            this.BtConvert.Text = StringLookup.StringTable.GetString(12312);
            this.BtConvert.UseVisualStyleBackColor = true;
            this.BtConvert.Click += new EventHandler(this.BtConvert_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = StringLookup.StringTable.GetString(8190);
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = StringLookup.StringTable.GetString(29384);
            this.TbPCFolder.Location = new System.Drawing.Point(12, 30);
            this.TbPCFolder.Name = StringLookup.StringTable.GetString(28760);
            this.TbPCFolder.Size = new System.Drawing.Size(458, 20);
            this.TbPCFolder.TabIndex = 8;
            this.btSetPCFolder.Image = (Image)resources.GetObject(StringLookup.StringTable.GetString(28688));
            this.btSetPCFolder.Location = new System.Drawing.Point(472, 30);
            this.btSetPCFolder.Name = StringLookup.StringTable.GetString(28730);
            this.btSetPCFolder.Size = new System.Drawing.Size(20, 20);
            this.btSetPCFolder.TabIndex = 9;
            this.btSetPCFolder.UseVisualStyleBackColor = true;
            this.btSetPCFolder.Click += new EventHandler(this.btSetPCFolder_Click);
            this.groupBox1.Controls.Add((Control)this.cbTileEntities);
            this.groupBox1.Controls.Add((Control)this.cbEntities);
            this.groupBox1.Location = new System.Drawing.Point(159, 68);
            this.groupBox1.Name = StringLookup.StringTable.GetString(28560);
            this.groupBox1.Size = new System.Drawing.Size(125, 101);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = StringLookup.StringTable.GetString(28582);
            this.cbTileEntities.AutoSize = true;
            this.cbTileEntities.Checked = true;
            this.cbTileEntities.CheckState = CheckState.Checked;
            this.cbTileEntities.Location = new System.Drawing.Point(21, 23);
            this.cbTileEntities.Name = StringLookup.StringTable.GetString(28600);
            this.cbTileEntities.Size = new System.Drawing.Size(90, 17);
            this.cbTileEntities.TabIndex = 7;
            this.cbTileEntities.Text = StringLookup.StringTable.GetString(28632);
            this.cbTileEntities.UseVisualStyleBackColor = true;
            this.cbEntities.AutoSize = true;
            this.cbEntities.Checked = true;
            this.cbEntities.CheckState = CheckState.Checked;
            this.cbEntities.Location = new System.Drawing.Point(21, 51);
            this.cbEntities.Name = StringLookup.StringTable.GetString(28664);
            this.cbEntities.Size = new System.Drawing.Size(60, 17);
            this.cbEntities.TabIndex = 8;
            this.cbEntities.Text = StringLookup.StringTable.GetString(9444);
            this.cbEntities.UseVisualStyleBackColor = true;
            this.cbValidateData.AutoSize = true;
            this.cbValidateData.Location = new System.Drawing.Point(15, 205);
            this.cbValidateData.Name = StringLookup.StringTable.GetString(29972);
            this.cbValidateData.Size = new System.Drawing.Size(146, 17);
            this.cbValidateData.TabIndex = 11;
            this.cbValidateData.Text = StringLookup.StringTable.GetString(30008);
            this.cbValidateData.UseVisualStyleBackColor = true;
            this.cbConvertNewGen.AutoSize = true;
            this.cbConvertNewGen.Location = new System.Drawing.Point(15, 179);
            this.cbConvertNewGen.Name = StringLookup.StringTable.GetString(30058);
            this.cbConvertNewGen.Size = new System.Drawing.Size(171, 17);
            this.cbConvertNewGen.TabIndex = 12;
            this.cbConvertNewGen.Text = StringLookup.StringTable.GetString(30088);
            this.cbConvertNewGen.UseVisualStyleBackColor = true;
            this.AcceptButton = (IButtonControl)this.BtConvert;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = (IButtonControl)this.BtCancel;
            this.ClientSize = new System.Drawing.Size(504, 242);
            this.Controls.Add((Control)this.cbConvertNewGen);
            this.Controls.Add((Control)this.cbValidateData);
            this.Controls.Add((Control)this.groupBox1);
            this.Controls.Add((Control)this.btSetPCFolder);
            this.Controls.Add((Control)this.TbPCFolder);
            this.Controls.Add((Control)this.label1);
            this.Controls.Add((Control)this.BtConvert);
            this.Controls.Add((Control)this.BtCancel);
            this.Controls.Add((Control)this.btBlockAssign);
            this.Controls.Add((Control)this.cbReplaceBlocks);
            this.Controls.Add((Control)this.BtBiomeAssign);
            this.Controls.Add((Control)this.CbReplaceBiomes);
            this.Controls.Add((Control)this.GbDimensions);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringLookup.StringTable.GetString(30146);
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringLookup.StringTable.GetString(30176);
            this.Load += new EventHandler(this.ConvertFromPC_Load);
            this.GbDimensions.ResumeLayout(false);
            this.GbDimensions.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
