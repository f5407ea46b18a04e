namespace MCCToolChest.controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using MCCToolChest.Properties;

    partial class ReplaceList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.replacementsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.headerContainer = new System.Windows.Forms.Panel();
            this.nodeSelectorHeader = new System.Windows.Forms.Label();
            this.valueHeader = new System.Windows.Forms.Label();
            this.typeHeader = new System.Windows.Forms.Label();
            this.headerContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // replacementsPanel
            // 
            this.replacementsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.replacementsPanel.AutoScroll = true;
            this.replacementsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.replacementsPanel.Location = new System.Drawing.Point(0, 19);
            this.replacementsPanel.Name = "replacementsPanel";
            this.replacementsPanel.Size = new System.Drawing.Size(418, 233);
            this.replacementsPanel.TabIndex = 0;
            this.replacementsPanel.Resize += new System.EventHandler(this.event_Resize);
            // 
            // addButton
            // 
            this.addButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.addButton.Image = global::MCCToolChest.Properties.Resources._1335139621_plus_circle;
            this.addButton.Location = new System.Drawing.Point(418, 0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(24, 24);
            this.addButton.TabIndex = 1;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.clickHandler_add_button);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.removeButton.Image = global::MCCToolChest.Properties.Resources._1335132320_Minus_Circle;
            this.removeButton.Location = new System.Drawing.Point(418, 25);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(24, 24);
            this.removeButton.TabIndex = 2;
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.event_remove_replacement);
            // 
            // headerContainer
            // 
            this.headerContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerContainer.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.headerContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.headerContainer.Controls.Add(this.typeHeader);
            this.headerContainer.Controls.Add(this.valueHeader);
            this.headerContainer.Controls.Add(this.nodeSelectorHeader);
            this.headerContainer.Location = new System.Drawing.Point(0, 0);
            this.headerContainer.Margin = new System.Windows.Forms.Padding(0);
            this.headerContainer.Name = "headerContainer";
            this.headerContainer.Size = new System.Drawing.Size(418, 20);
            this.headerContainer.TabIndex = 3;
            // 
            // nodeSelectorHeader
            // 
            this.nodeSelectorHeader.Location = new System.Drawing.Point(3, 3);
            this.nodeSelectorHeader.Name = "nodeSelectorHeader";
            this.nodeSelectorHeader.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.nodeSelectorHeader.Size = new System.Drawing.Size(62, 13);
            this.nodeSelectorHeader.TabIndex = 0;
            this.nodeSelectorHeader.Text = "Node Name";
            // 
            // valueHeader
            // 
            this.valueHeader.Location = new System.Drawing.Point(71, 3);
            this.valueHeader.Name = "valueHeader";
            this.valueHeader.Size = new System.Drawing.Size(35, 13);
            this.valueHeader.TabIndex = 1;
            this.valueHeader.Text = "Value";
            // 
            // typeHeader
            // 
            this.typeHeader.Location = new System.Drawing.Point(249, 3);
            this.typeHeader.Name = "typeHeader";
            this.typeHeader.Size = new System.Drawing.Size(35, 13);
            this.typeHeader.TabIndex = 2;
            this.typeHeader.Text = "Type";
            // 
            // ReplaceList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.headerContainer);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.replacementsPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ReplaceList";
            this.Size = new System.Drawing.Size(441, 253);
            this.headerContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private FlowLayoutPanel replacementsPanel;
        private Button addButton;
        private Button removeButton;
        private Panel headerContainer;
        private Label nodeSelectorHeader;
        private Label typeHeader;
        private Label valueHeader;
    }
}
