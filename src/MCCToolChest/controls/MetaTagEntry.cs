/*
 * Shows one editable row made of a drop-down of node types and a value text box, filled from
 * Constants.replaceNodeTypeValues. The row never highlights itself. Activation is passed back
 * through the MetaTagEntryActive delegate given to the constructor, and the owner decides which
 * row to highlight by calling SetActive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.events;
using MCCToolChest.model.SearchReplace;
using MCCToolChest.model;

namespace MCCToolChest.controls
{
    public class MetaTagEntry: UserControl
    {
		private MetaTagEntryActive entryActive;
		private IContainer components;
		private TextBox txtMetaTagvalue;
		private ComboBox cboMetaTagType;
		
		/// <summary>
		/// InitializeComponent has to run before InitializeTypeList, because the combo box that the
		/// list binds to is created there.
		/// </summary>
		public MetaTagEntry(MetaTagEntryActive metaTagEntryActive)
		{
			InitializeComponent();
			entryActive = metaTagEntryActive;
			InitializeTypeList();
		}
		
		public MetaTagEntry(MetaTagEntryActive metaTagEntryActive, SearchReplaceVariable variableValue) : this(metaTagEntryActive)
		{
		}
		
		private void InitializeTypeList()
        {
            // The member names are set before DataSource is assigned, so each bound item shows its
            // Text property and yields its Value property.
            cboMetaTagType.ValueMember = "Value";
            cboMetaTagType.DisplayMember = "Text";
            cboMetaTagType.DataSource = new BindingSource(Constants.replaceNodeTypeValues, null);
        }
		
		private void MetaTagEntry_Resize(object sender, EventArgs e)
        {
            int width = this.Width;
            // The row is split into two equal columns with 10-pixel gaps. At the designed 542
            // pixels, (542-20)/2 gives 261, so the combo box spans 10 to 271 and the text box
            // starts at 281.
            width = (width - 20) / 2;
            cboMetaTagType.Left = 10;
            cboMetaTagType.Width = width;
            txtMetaTagvalue.Left = width + 20;
            txtMetaTagvalue.Width = width;
        }

		public SearchReplaceVariable GetVariable()
		{
			return new SearchReplaceVariable{};
		}

		public void SetActive(bool active)
        {
            if (active)
            {
                this.BackColor = Color.LightBlue;
            }
            else
            {
                this.BackColor = SystemColors.Control;
            }
        }
		
		private void Entry_Click(object sender, EventArgs e)
        {
			entryActive(this);
        }

		/// <summary>
		/// Lets the owner trigger the same callback as a click, so a newly added row can be made
		/// the active one.
		/// </summary>
		internal void RaiseActivated()
		{
			entryActive(this);
		}

		protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		private void InitializeComponent()
        {
            txtMetaTagvalue = new TextBox();
            cboMetaTagType = new ComboBox();
            SuspendLayout();
            txtMetaTagvalue.Location = new Point(285, 3);
            txtMetaTagvalue.Name = "txtMetaTagvalue";
            txtMetaTagvalue.Size = new Size(253, 20);
            txtMetaTagvalue.TabIndex = 9;
            cboMetaTagType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMetaTagType.FormattingEnabled = true;
            cboMetaTagType.Location = new Point(3, 2);
            cboMetaTagType.Name = "cboMetaTagType";
            cboMetaTagType.Size = new Size(276, 21);
            cboMetaTagType.TabIndex = 8;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtMetaTagvalue);
            Controls.Add(cboMetaTagType);
            Name = "MetaTagEntry";
            Size = new Size(542, 26);
            Resize += new EventHandler(MetaTagEntry_Resize);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
