namespace MCCToolChest.forms
{
    partial class FindReplaceEntry
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbCriteria = new System.Windows.Forms.Label();
            this.lstCriteria = new System.Windows.Forms.ListBox();
            this.cmdAddCriteria = new System.Windows.Forms.Button();
            this.cmdRemoveCriteria = new System.Windows.Forms.Button();
            this.lbNodeSelector = new System.Windows.Forms.Label();
            this.txtNodeSelector = new System.Windows.Forms.TextBox();
            this.cboMatchType = new System.Windows.Forms.ComboBox();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.metaTagList = new MCCToolChest.controls.MetaTagList();
            this.replaceList = new MCCToolChest.controls.ReplaceList();
            this.lbVariables = new System.Windows.Forms.Label();
            this.flVariables = new System.Windows.Forms.FlowLayoutPanel();
            this.cmdAddVariable = new System.Windows.Forms.Button();
            this.cmdRemoveVariable = new System.Windows.Forms.Button();
            this.cboDimension = new System.Windows.Forms.ComboBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lbStatus = new System.Windows.Forms.Label();
            this.cmdRun = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbCriteria
            // 
            this.lbCriteria.AutoSize = true;
            this.lbCriteria.Location = new System.Drawing.Point(12, 12);
            this.lbCriteria.Name = "lbCriteria";
            this.lbCriteria.Size = new System.Drawing.Size(39, 13);
            this.lbCriteria.TabIndex = 0;
            this.lbCriteria.Text = "Criteria";
            // 
            // lstCriteria
            // 
            this.lstCriteria.FormattingEnabled = true;
            this.lstCriteria.Location = new System.Drawing.Point(12, 28);
            this.lstCriteria.Name = "lstCriteria";
            this.lstCriteria.Size = new System.Drawing.Size(160, 446);
            this.lstCriteria.TabIndex = 1;
            this.lstCriteria.SelectedIndexChanged += new System.EventHandler(this.OnCriteriaSelected);
            // 
            // cmdAddCriteria
            // 
            this.cmdAddCriteria.Location = new System.Drawing.Point(12, 482);
            this.cmdAddCriteria.Name = "cmdAddCriteria";
            this.cmdAddCriteria.Size = new System.Drawing.Size(75, 23);
            this.cmdAddCriteria.TabIndex = 2;
            this.cmdAddCriteria.Text = "Add";
            this.cmdAddCriteria.UseVisualStyleBackColor = true;
            this.cmdAddCriteria.Click += new System.EventHandler(this.OnAddCriteriaClick);
            // 
            // cmdRemoveCriteria
            // 
            this.cmdRemoveCriteria.Location = new System.Drawing.Point(97, 482);
            this.cmdRemoveCriteria.Name = "cmdRemoveCriteria";
            this.cmdRemoveCriteria.Size = new System.Drawing.Size(75, 23);
            this.cmdRemoveCriteria.TabIndex = 3;
            this.cmdRemoveCriteria.Text = "Remove";
            this.cmdRemoveCriteria.UseVisualStyleBackColor = true;
            this.cmdRemoveCriteria.Click += new System.EventHandler(this.OnRemoveCriteriaClick);
            // 
            // lbNodeSelector
            // 
            this.lbNodeSelector.AutoSize = true;
            this.lbNodeSelector.Location = new System.Drawing.Point(184, 12);
            this.lbNodeSelector.Name = "lbNodeSelector";
            this.lbNodeSelector.Size = new System.Drawing.Size(38, 13);
            this.lbNodeSelector.TabIndex = 4;
            this.lbNodeSelector.Text = "Nodes";
            // 
            // txtNodeSelector
            // 
            this.txtNodeSelector.Location = new System.Drawing.Point(228, 9);
            this.txtNodeSelector.Name = "txtNodeSelector";
            this.txtNodeSelector.Size = new System.Drawing.Size(250, 20);
            this.txtNodeSelector.TabIndex = 5;
            // 
            // cboMatchType
            // 
            this.cboMatchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMatchType.FormattingEnabled = true;
            this.cboMatchType.Location = new System.Drawing.Point(488, 8);
            this.cboMatchType.Name = "cboMatchType";
            this.cboMatchType.Size = new System.Drawing.Size(70, 21);
            this.cboMatchType.TabIndex = 6;
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Location = new System.Drawing.Point(568, 10);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(56, 17);
            this.chkActive.TabIndex = 7;
            this.chkActive.Text = "Active";
            this.chkActive.UseVisualStyleBackColor = true;
            // 
            // metaTagList
            // 
            this.metaTagList.Location = new System.Drawing.Point(184, 40);
            this.metaTagList.Name = "metaTagList";
            this.metaTagList.Margin = new System.Windows.Forms.Padding(0);
            this.metaTagList.Size = new System.Drawing.Size(441, 230);
            this.metaTagList.TabIndex = 8;
            // 
            // replaceList
            // 
            this.replaceList.Location = new System.Drawing.Point(184, 280);
            this.replaceList.Name = "replaceList";
            this.replaceList.Margin = new System.Windows.Forms.Padding(0);
            this.replaceList.Size = new System.Drawing.Size(441, 230);
            this.replaceList.TabIndex = 9;
            // 
            // lbVariables
            // 
            this.lbVariables.AutoSize = true;
            this.lbVariables.Location = new System.Drawing.Point(640, 12);
            this.lbVariables.Name = "lbVariables";
            this.lbVariables.Size = new System.Drawing.Size(50, 13);
            this.lbVariables.TabIndex = 10;
            this.lbVariables.Text = "Variables";
            // 
            // flVariables
            // 
            this.flVariables.AutoScroll = true;
            this.flVariables.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flVariables.Location = new System.Drawing.Point(640, 40);
            this.flVariables.Name = "flVariables";
            this.flVariables.Size = new System.Drawing.Size(418, 470);
            this.flVariables.TabIndex = 11;
            // 
            // cmdAddVariable
            // 
            this.cmdAddVariable.Location = new System.Drawing.Point(1058, 40);
            this.cmdAddVariable.Name = "cmdAddVariable";
            this.cmdAddVariable.Size = new System.Drawing.Size(24, 24);
            this.cmdAddVariable.TabIndex = 12;
            this.cmdAddVariable.Text = "+";
            this.cmdAddVariable.UseVisualStyleBackColor = true;
            this.cmdAddVariable.Click += new System.EventHandler(this.OnAddVariableClick);
            // 
            // cmdRemoveVariable
            // 
            this.cmdRemoveVariable.Location = new System.Drawing.Point(1058, 65);
            this.cmdRemoveVariable.Name = "cmdRemoveVariable";
            this.cmdRemoveVariable.Size = new System.Drawing.Size(24, 24);
            this.cmdRemoveVariable.TabIndex = 13;
            this.cmdRemoveVariable.Text = "-";
            this.cmdRemoveVariable.UseVisualStyleBackColor = true;
            this.cmdRemoveVariable.Click += new System.EventHandler(this.OnRemoveVariableClick);
            // 
            // cboDimension
            // 
            this.cboDimension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimension.FormattingEnabled = true;
            this.cboDimension.Location = new System.Drawing.Point(12, 524);
            this.cboDimension.Name = "cboDimension";
            this.cboDimension.Size = new System.Drawing.Size(160, 21);
            this.cboDimension.TabIndex = 14;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(184, 523);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(265, 23);
            this.progressBar.TabIndex = 15;
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(458, 528);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(0, 13);
            this.lbStatus.TabIndex = 16;
            // 
            // cmdRun
            // 
            this.cmdRun.Location = new System.Drawing.Point(926, 523);
            this.cmdRun.Name = "cmdRun";
            this.cmdRun.Size = new System.Drawing.Size(75, 23);
            this.cmdRun.TabIndex = 17;
            this.cmdRun.Text = "Run";
            this.cmdRun.UseVisualStyleBackColor = true;
            this.cmdRun.Click += new System.EventHandler(this.OnRunClick);
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(1007, 523);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 18;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            // 
            // FindReplaceEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(1094, 558);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdRun);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cboDimension);
            this.Controls.Add(this.cmdRemoveVariable);
            this.Controls.Add(this.cmdAddVariable);
            this.Controls.Add(this.flVariables);
            this.Controls.Add(this.lbVariables);
            this.Controls.Add(this.replaceList);
            this.Controls.Add(this.metaTagList);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.cboMatchType);
            this.Controls.Add(this.txtNodeSelector);
            this.Controls.Add(this.lbNodeSelector);
            this.Controls.Add(this.cmdRemoveCriteria);
            this.Controls.Add(this.cmdAddCriteria);
            this.Controls.Add(this.lstCriteria);
            this.Controls.Add(this.lbCriteria);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindReplaceEntry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find and Replace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbCriteria;
        private System.Windows.Forms.ListBox lstCriteria;
        private System.Windows.Forms.Button cmdAddCriteria;
        private System.Windows.Forms.Button cmdRemoveCriteria;
        private System.Windows.Forms.Label lbNodeSelector;
        private System.Windows.Forms.TextBox txtNodeSelector;
        private System.Windows.Forms.ComboBox cboMatchType;
        private System.Windows.Forms.CheckBox chkActive;
        private MCCToolChest.controls.MetaTagList metaTagList;
        private MCCToolChest.controls.ReplaceList replaceList;
        private System.Windows.Forms.Label lbVariables;
        private System.Windows.Forms.FlowLayoutPanel flVariables;
        private System.Windows.Forms.Button cmdAddVariable;
        private System.Windows.Forms.Button cmdRemoveVariable;
        private System.Windows.Forms.ComboBox cboDimension;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button cmdRun;
        private System.Windows.Forms.Button cmdClose;
    }
}
