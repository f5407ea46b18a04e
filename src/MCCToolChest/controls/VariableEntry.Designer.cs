namespace MCCToolChest.controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using MCCToolChest.events;
    using MCCToolChest.model.SearchReplace;
    using MCCToolChest.model;

    partial class VariableEntry
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private VariableEntryActive _VariableEntryActive;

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
            this.variableValue = new System.Windows.Forms.TextBox();
            this.variableDataType = new System.Windows.Forms.ComboBox();
            this.variableName = new System.Windows.Forms.TextBox();
            this.variableListType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // variableValue
            // 
            this.variableValue.Location = new System.Drawing.Point(335, 3);
            this.variableValue.Name = "variableValue";
            this.variableValue.Size = new System.Drawing.Size(203, 20);
            this.variableValue.TabIndex = 9;
            this.variableValue.Enter += new System.EventHandler(this.event_Active);
            // 
            // variableDataType
            // 
            this.variableDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.variableDataType.FormattingEnabled = true;
            this.variableDataType.Location = new System.Drawing.Point(189, 2);
            this.variableDataType.Name = "variableDataType";
            this.variableDataType.Size = new System.Drawing.Size(75, 21);
            this.variableDataType.TabIndex = 8;
            this.variableDataType.SelectedIndexChanged += new System.EventHandler(this.event_selectedChanged);
            this.variableDataType.Enter += new System.EventHandler(this.event_Active);
            // 
            // variableName
            // 
            this.variableName.Location = new System.Drawing.Point(4, 3);
            this.variableName.Name = "variableName";
            this.variableName.Size = new System.Drawing.Size(179, 20);
            this.variableName.TabIndex = 7;
            this.variableName.Enter += new System.EventHandler(this.event_Active);
            // 
            // variableListType
            // 
            this.variableListType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.variableListType.FormattingEnabled = true;
            this.variableListType.Location = new System.Drawing.Point(276, 3);
            this.variableListType.Name = "variableListType";
            this.variableListType.Size = new System.Drawing.Size(60, 21);
            this.variableListType.TabIndex = 10;
            this.variableListType.Enter += new System.EventHandler(this.event_Active);
            // 
            // VariableEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.variableListType);
            this.Controls.Add(this.variableValue);
            this.Controls.Add(this.variableDataType);
            this.Controls.Add(this.variableName);
            this.Name = "VariableEntry";
            this.Size = new System.Drawing.Size(542, 26);
            this.Enter += new System.EventHandler(this.event_Active);
            this.Resize += new System.EventHandler(this.runResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox variableValue;
        private ComboBox variableDataType;
        private TextBox variableName;
        private ComboBox variableListType;
    }
}
