namespace MCCToolChest.controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using MCCToolChest.events;
    using MCCToolChest.model.SearchReplace;
    using MCCToolChest.model;

    partial class ReplaceEntry
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private ReplaceEntryActive _ReplaceEntryActive;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.replaceValue = new System.Windows.Forms.TextBox();
            this.replaceNode = new System.Windows.Forms.ComboBox();
            this.replaceNodeSelector = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // replaceValue
            // 
            this.replaceValue.Location = new System.Drawing.Point(285, 3);
            this.replaceValue.Name = "replaceValue";
            this.replaceValue.Size = new System.Drawing.Size(253, 20);
            this.replaceValue.TabIndex = 6;
            this.replaceValue.Enter += new System.EventHandler(this.event_Active);
            // 
            // replaceNode
            // 
            this.replaceNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.replaceNode.FormattingEnabled = true;
            this.replaceNode.Location = new System.Drawing.Point(189, 2);
            this.replaceNode.Name = "replaceNode";
            this.replaceNode.Size = new System.Drawing.Size(90, 21);
            this.replaceNode.TabIndex = 5;
            this.replaceNode.Enter += new System.EventHandler(this.event_Active);
            // 
            // replaceNodeSelector
            // 
            this.replaceNodeSelector.Location = new System.Drawing.Point(4, 3);
            this.replaceNodeSelector.Name = "replaceNodeSelector";
            this.replaceNodeSelector.Size = new System.Drawing.Size(179, 20);
            this.replaceNodeSelector.TabIndex = 4;
            this.replaceNodeSelector.Enter += new System.EventHandler(this.event_Active);
            // 
            // ReplaceEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.replaceValue);
            this.Controls.Add(this.replaceNode);
            this.Controls.Add(this.replaceNodeSelector);
            this.Name = "ReplaceEntry";
            this.Size = new System.Drawing.Size(542, 26);
            this.Resize += new System.EventHandler(this.runResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox replaceValue;
        private ComboBox replaceNode;
        private TextBox replaceNodeSelector;
    }
}
