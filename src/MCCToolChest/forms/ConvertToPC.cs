/*
 * A modal dialog that gathers settings for converting a world to a PC world folder: which
 * dimensions to convert, entity options, biome and block replacement lists, and the destination
 * folder. The constructor loads the saved biome and block lists and the last destination folder.
 * The settings buttons edit those lists in sub-dialogs and save them as soon as they are accepted.
 * Start checks the destination, packs everything into a ConvertParameters, saves the folder and
 * closes with OK. A caller should read ConvertParameters only after an OK result, since it is null
 * until Start succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MCCToolChest.forms;
using MCCToolChest.utils;
using MCCToolChest.model;
using MCCToolChest.Forms;
using StringLookup;

namespace MCCToolChest.forms
{
	/// <summary>
	/// Conversion parameters dialog.
	/// </summary>
	public class ConvertToPC : Form
	{
		/// <summary>
		/// Assigned only in StartBt_Click after validation passes, so it stays null after Cancel or
		/// closing the window.
		/// </summary>
		private ConvertParameters convertPars; 
		/// <summary>
		/// Loaded in the constructor and replaced when the biome dialog returns OK. The same list
		/// reference is later placed in ConvertParameters, not a copy.
		/// </summary>
		private List<BiomeChange> biomeChanges;
		private List<BlockChange> blockChanges;
		
		/// <summary>
		/// Returns the conversion parameters. Invoke when the dialog's result is DialogResult.OK
		/// </summary> 
		/// <value>
		/// The convert parameters
		/// </value>
		public ConvertParameters ConvertParameters {
			get {
				return convertPars;
			}
		}

		private IContainer components;
		private GroupBox scopeGroup;
		private CheckBox endCb;
		private CheckBox netherCb;
		private CheckBox overworldCb;
		private CheckBox biomesCb;
		private Button biomesBt;
		private Button blocksBt;
		private CheckBox blocksCb;
		private Button startBt;
		private Button cancelBt;
		private CheckBox tileEntitiesCb;
		private CheckBox entitiesCb;
		private GroupBox entitiesGroup;
		private Button browseBt;
		private TextBox destTb;
		private Label label1;
		private void ConvertToPC_Load(object sender, EventArgs e)
		{
			Icon = MCCToolChest.Properties.Resources.Quartz_BlockPC;
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConvertToPC()
		{
			// InitializeComponent must run first, because destTb is created there and is written
			// on the next lines.
			InitializeComponent();
			biomeChanges = Utils.ReadBiomeChanges(ConvertType.TO_PC);
			blockChanges = Utils.ReadBlockChanges(ConvertType.TO_PC);
			destTb.Text = Utils.ReadMCPCFolder();
		}
		
		/// <summary>
		/// Click event handler of Biome Settings button.
		/// </summary>
		/// <param name="sender">Parameter not used.</param>
		/// <param name="e">Parameter not used.</param>
		void BiomesBt_Click(object sender, EventArgs e)
		{
			BiomeAssignment ba = new BiomeAssignment(biomeChanges);
			if(ba.ShowDialog(this) == DialogResult.OK){
				biomeChanges = ba.BiomeList;
				// Saved as soon as the sub-dialog is accepted, so the edit persists even if this
				// dialog is later cancelled.
				Utils.SaveBiomeChanges(ConvertType.TO_PC, biomeChanges);
			}
		}
		
		/// <summary>
		/// Click event handler of Block Settings button.
		/// </summary>
		/// <param name="sender">Parameter not used.</param>
		/// <param name="e">Parameter not used.</param>
		void BlocksBt_Click(object sender, EventArgs e)
		{
			BlockAssignment ba = new BlockAssignment(blockChanges, ConvertType.TO_PC);
			if(ba.ShowDialog(this) == DialogResult.OK){
				blockChanges = ba.BlockList;
				// Saved immediately, as with biomes, and independent of whether Start is pressed.
				Utils.SaveBlockChanges(ConvertType.TO_PC, blockChanges);
			}
		}
		
		/// <summary>
		/// Click event handler of OK (Start) button.
		/// </summary>
		/// <param name="sender">Parameter not used.</param>
		/// <param name="e">Parameter not used.</param>
		void StartBt_Click(object sender, EventArgs e)
		{
			// Only emptiness is checked here; the folder is not required to exist.
			if(!ValidateInput(destTb.Text))
				return;
			
			convertPars = new ConvertParameters();
			convertPars.ConvertOverworld = overworldCb.Checked;
			convertPars.ConvertNether = netherCb.Checked;
			convertPars.ConvertTheEnd = endCb.Checked;
			convertPars.ReplaceBiomes = biomesCb.Checked;
			convertPars.BiomeChanges = biomeChanges;
			convertPars.ReplaceBlocks = blocksCb.Checked;
			convertPars.BlockChanges = blockChanges;
			convertPars.PCWorldFolder = 
				FileUtils.CheckFolderSep(destTb.Text);
			convertPars.ConvertTileEntities = tileEntitiesCb.Checked;
			convertPars.ConvertEntities = entitiesCb.Checked;
			// Saving the folder here lets the next instance of this dialog start with it, because
			// the constructor reads it back.
			Utils.SaveMCPCFolder(convertPars.PCWorldFolder);
			// Setting DialogResult is what tells ShowDialog's caller the result is OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// Validates input, show error message if not valid.
		/// </summary>
		/// <returns> `true` if input valid, `false` otherwise.</returns>
		/// <param name="input"></param>
		private bool ValidateInput(string input)
		{
			bool valid= true;
			
			// Valid if not empty
			if(string.IsNullOrWhiteSpace(input))
				valid= false;

			// A single message box covers the only failure case, an empty or whitespace-only path.
			if(!valid)
				MessageBox.Show(StringTable.BtrlP05CKM(29160), StringTable.BtrlP05CKM(29272));
			
			return valid;
		}
		
		/// <summary>
		/// Browse for PC path click event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void BrowseBt_Click(object sender, EventArgs e)
		{
			// An empty result means the selection dialog was not accepted, so the text box keeps
			// its current value.
			string destfolder = BuildDestFolder();
			if(!string.IsNullOrWhiteSpace(destfolder))
				destTb.Text =  FileUtils.CheckFolderSep(destfolder);
		}
		
		/// <summary>
		/// Browses for a destination folder.
		/// </summary>
		/// <returns>The cest folder, 
		/// otherwise empty string</returns>
		private string BuildDestFolder()
		{
			string destFolder = string.Empty;
			// Computed up front because both default-path branches below use it.
			string newWorldName = StringTable.BtrlP05CKM(29330);
			
			// Default user saves folder exists?
			if(Directory.Exists(Utils.GetMCSaveFolder())){
			
				// Show selection dialog
				MCPCFolder selectFolderDialog = new MCPCFolder(PCSelectDisplayType.Destination);
				// Only three outcomes: OK with an existing game selected gives that folder, OK
				// with any other selection gives a default path, anything else leaves the empty
				// string.
				DialogResult dr = selectFolderDialog.ShowDialog(this);
				// If OK
				if(dr == DialogResult.OK){
					// Use an existing one, selected path
					if(selectFolderDialog.GetSelectionResult() == SelectionResult.MinecraftGame)
						destFolder = selectFolderDialog.PCWorldFolder;
					// Create a default format path
					else
						destFolder = CreateDefaultPath(newWorldName);
				}

			// No, use the default path
			}else{
				// With no save folder there is nothing to pick from, so a default path is built
				// without showing a dialog.
				destFolder = CreateDefaultPath(newWorldName);
			}
			
			return destFolder;
		}
		
		/// <summary>
		/// Creates a detault format path
		/// </summary>
		/// <param name="newWorldName"></param>
		/// <returns>The default path</returns>
		private string CreateDefaultPath(string newWorldName)
		{
			// The default path depends on whatever the text box currently holds, so a typed path
			// affects the result.
			string path = FileUtils.GetDefaultPCFolderPath(destTb.Text, newWorldName);
			return path;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit Dispose, not during finalization.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertToPC));
			this.scopeGroup = new System.Windows.Forms.GroupBox();
			this.endCb = new System.Windows.Forms.CheckBox();
			this.netherCb = new System.Windows.Forms.CheckBox();
			this.overworldCb = new System.Windows.Forms.CheckBox();
			this.biomesCb = new System.Windows.Forms.CheckBox();
			this.biomesBt = new System.Windows.Forms.Button();
			this.blocksBt = new System.Windows.Forms.Button();
			this.blocksCb = new System.Windows.Forms.CheckBox();
			this.cancelBt = new System.Windows.Forms.Button();
			this.startBt = new System.Windows.Forms.Button();
			this.tileEntitiesCb = new System.Windows.Forms.CheckBox();
			this.entitiesCb = new System.Windows.Forms.CheckBox();
			this.entitiesGroup = new System.Windows.Forms.GroupBox();
			this.browseBt = new System.Windows.Forms.Button();
			this.destTb = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.scopeGroup.SuspendLayout();
			this.entitiesGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// scopeGroup
			// 
			this.scopeGroup.Controls.Add(this.endCb);
			this.scopeGroup.Controls.Add(this.netherCb);
			this.scopeGroup.Controls.Add(this.overworldCb);
			this.scopeGroup.Location = new System.Drawing.Point(14, 66);
			this.scopeGroup.Name = StringTable.BtrlP05CKM(28922);
			this.scopeGroup.Size = new System.Drawing.Size(125, 117);
			this.scopeGroup.TabIndex = 0;
			this.scopeGroup.TabStop = false;
			this.scopeGroup.Text = StringTable.BtrlP05CKM(28944);
			// 
			// endCb
			// 
			this.endCb.AutoSize = true;
			this.endCb.Location = new System.Drawing.Point(21, 81);
			this.endCb.Name = StringTable.BtrlP05CKM(28976);
			this.endCb.Size = new System.Drawing.Size(67, 17);
			this.endCb.TabIndex = 2;
			this.endCb.Text = StringTable.BtrlP05CKM(28996);
			this.endCb.UseVisualStyleBackColor = true;
			// 
			// netherCb
			// 
			this.netherCb.AutoSize = true;
			this.netherCb.Location = new System.Drawing.Point(21, 54);
			this.netherCb.Name = StringTable.BtrlP05CKM(29014);
			this.netherCb.Size = new System.Drawing.Size(58, 17);
			this.netherCb.TabIndex = 1;
			this.netherCb.Text = StringTable.BtrlP05CKM(29034);
			this.netherCb.UseVisualStyleBackColor = true;
			// 
			// overworldCb
			// 
			this.overworldCb.AutoSize = true;
			this.overworldCb.Checked = true;
			this.overworldCb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.overworldCb.Location = new System.Drawing.Point(21, 28);
			this.overworldCb.Name = StringTable.BtrlP05CKM(29050);
			this.overworldCb.Size = new System.Drawing.Size(74, 17);
			this.overworldCb.TabIndex = 0;
			this.overworldCb.Text = StringTable.BtrlP05CKM(29076);
			this.overworldCb.UseVisualStyleBackColor = true;
			// 
			// biomesCb
			// 
			this.biomesCb.AutoSize = true;
			this.biomesCb.Location = new System.Drawing.Point(314, 73);
			this.biomesCb.Name = StringTable.BtrlP05CKM(28890);
			this.biomesCb.Size = new System.Drawing.Size(103, 17);
			this.biomesCb.TabIndex = 1;
			this.biomesCb.Text = StringTable.BtrlP05CKM(25060);
			this.biomesCb.UseVisualStyleBackColor = true;
			// 
			// biomesBt
			// 
			this.biomesBt.Location = new System.Drawing.Point(314, 91);
			this.biomesBt.Name = StringTable.BtrlP05CKM(28870);
			this.biomesBt.Size = new System.Drawing.Size(87, 23);
			this.biomesBt.TabIndex = 2;
			this.biomesBt.Text = StringTable.BtrlP05CKM(17502);
			this.biomesBt.UseVisualStyleBackColor = true;
			this.biomesBt.Click += new System.EventHandler(BiomesBt_Click);
			// 
			// blocksBt
			// 
			this.blocksBt.Location = new System.Drawing.Point(314, 149);
			this.blocksBt.Name = StringTable.BtrlP05CKM(28818);
			this.blocksBt.Size = new System.Drawing.Size(87, 23);
			this.blocksBt.TabIndex = 4;
			this.blocksBt.Text = StringTable.BtrlP05CKM(17584);
			this.blocksBt.UseVisualStyleBackColor = true;
			this.blocksBt.Click += new System.EventHandler(BlocksBt_Click);
			// 
			// blocksCb
			// 
			this.blocksCb.AutoSize = true;
			this.blocksCb.Checked = true;
			this.blocksCb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.blocksCb.Location = new System.Drawing.Point(314, 131);
			this.blocksCb.Name = StringTable.BtrlP05CKM(26208);
			this.blocksCb.Size = new System.Drawing.Size(101, 17);
			this.blocksCb.TabIndex = 3;
			this.blocksCb.Text = StringTable.BtrlP05CKM(28838);
			this.blocksCb.UseVisualStyleBackColor = true;
			// 
			// cancelBt
			// 
			this.cancelBt.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBt.Location = new System.Drawing.Point(415, 201);
			this.cancelBt.Name = StringTable.BtrlP05CKM(24954);
			this.cancelBt.Size = new System.Drawing.Size(75, 23);
			this.cancelBt.TabIndex = 5;
			this.cancelBt.Text = StringTable.BtrlP05CKM(13022);
			this.cancelBt.UseVisualStyleBackColor = true;
			// 
			// startBt
			// 
			this.startBt.Location = new System.Drawing.Point(328, 200);
			this.startBt.Name = StringTable.BtrlP05CKM(12288);
			this.startBt.Size = new System.Drawing.Size(75, 23);
			this.startBt.TabIndex = 6;
			this.startBt.Text = StringTable.BtrlP05CKM(12312);
			this.startBt.UseVisualStyleBackColor = true;
			this.startBt.Click += new System.EventHandler(StartBt_Click);
			// 
			// tileEntitiesCb
			// 
			this.tileEntitiesCb.AutoSize = true;
			this.tileEntitiesCb.Checked = true;
			this.tileEntitiesCb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tileEntitiesCb.Location = new System.Drawing.Point(21, 28);
			this.tileEntitiesCb.Name = StringTable.BtrlP05CKM(28600);
			this.tileEntitiesCb.Size = new System.Drawing.Size(90, 17);
			this.tileEntitiesCb.TabIndex = 7;
			this.tileEntitiesCb.Text = StringTable.BtrlP05CKM(28632);
			this.tileEntitiesCb.UseVisualStyleBackColor = true;
			// 
			// entitiesCb
			// 
			this.entitiesCb.AutoSize = true;
			this.entitiesCb.Checked = true;
			this.entitiesCb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.entitiesCb.Location = new System.Drawing.Point(21, 54);
			this.entitiesCb.Name = StringTable.BtrlP05CKM(28664);
			this.entitiesCb.Size = new System.Drawing.Size(60, 17);
			this.entitiesCb.TabIndex = 8;
			this.entitiesCb.Text = StringTable.BtrlP05CKM(9444);
			this.entitiesCb.UseVisualStyleBackColor = true;
			// 
			// entitiesGroup
			// 
			this.entitiesGroup.Controls.Add(this.tileEntitiesCb);
			this.entitiesGroup.Controls.Add(this.entitiesCb);
			this.entitiesGroup.Location = new System.Drawing.Point(158, 66);
			this.entitiesGroup.Name = StringTable.BtrlP05CKM(28560);
			this.entitiesGroup.Size = new System.Drawing.Size(125, 117);
			this.entitiesGroup.TabIndex = 9;
			this.entitiesGroup.TabStop = false;
			this.entitiesGroup.Text = StringTable.BtrlP05CKM(28582);
			// 
			// browseBt
			// 
			this.browseBt.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.BtrlP05CKM(28688))));
			this.browseBt.Location = new System.Drawing.Point(472, 29);
			this.browseBt.Name = StringTable.BtrlP05CKM(28730);
			this.browseBt.Size = new System.Drawing.Size(20, 20);
			this.browseBt.TabIndex = 12;
			this.browseBt.UseVisualStyleBackColor = true;
			this.browseBt.Click += new System.EventHandler(BrowseBt_Click);
			// 
			// destTb
			// 
			this.destTb.Location = new System.Drawing.Point(12, 29);
			this.destTb.Name = StringTable.BtrlP05CKM(28760);
			this.destTb.Size = new System.Drawing.Size(458, 20);
			this.destTb.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = StringTable.BtrlP05CKM(8190);
			this.label1.Size = new System.Drawing.Size(97, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = StringTable.BtrlP05CKM(29384);
			// 
			// ConvertToPC
			// 
			this.AcceptButton = this.startBt;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBt;
			this.ClientSize = new System.Drawing.Size(512, 236);
			this.Controls.Add(this.browseBt);
			this.Controls.Add(this.destTb);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.entitiesGroup);
			this.Controls.Add(this.startBt);
			this.Controls.Add(this.cancelBt);
			this.Controls.Add(this.blocksBt);
			this.Controls.Add(this.blocksCb);
			this.Controls.Add(this.biomesBt);
			this.Controls.Add(this.biomesCb);
			this.Controls.Add(this.scopeGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringTable.BtrlP05CKM(29424);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = StringTable.BtrlP05CKM(29450);
			this.Load += new System.EventHandler(ConvertToPC_Load);
			this.scopeGroup.ResumeLayout(false);
			this.scopeGroup.PerformLayout();
			this.entitiesGroup.ResumeLayout(false);
			this.entitiesGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
