/*
 * Loads the working folder's game rules with GRFParser, lists each parsed language in the
 * drop-down and binds the grid to that language's message items, so edits change the parsed
 * objects directly. OK has GrfSerializer rebuild the file from the parser's rules, rule items and
 * edited messages, then writes it back with GRFUtils.UpdateGRF. If parsing fails, parser stays
 * null and the Load handler reports it and closes the form.
 */
using System;
using System.Windows.Forms;
using GrfExport;
using MCCToolChest.MCSBCode.GRFSupport;
using MCCToolChest.model;
using MCCToolChest.utils;

namespace LanguagesEditor
{
    /// <summary>
    /// Edits the message texts of each language in the open world's game rules file; OK writes
    /// the file back with its rules unchanged.
    /// </summary>
    public class LanguageEditor : Form
    {
        private Label languageLabel;
        private ComboBox languageBox;
        private DataGridView messageGrid;
        private DataGridViewTextBoxColumn idColumn;
        private DataGridViewTextBoxColumn messageColumn;
        private Button okButton;
        private Button cancelButton;

        private string workingFolder;
        private GRFParser parser;

        public LanguageEditor()
        {
            InitializeComponent();
            workingFolder = Working.GetCurrentFolder();
            try
            {
                parser = new GRFParser();
                parser.Parse(GRFUtils.LoadGRF(workingFolder));
            }
            catch (Exception)
            {
                // A null parser tells OnFormLoad to report and close the form, and the return
                // leaves the language list empty.
                parser = null;
                return;
            }
            foreach (LanguageMessages language in parser.Messages)
            {
                languageBox.Items.Add(language.Language);
            }
            if (languageBox.Items.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, which binds the grid to the first
                // language.
                languageBox.SelectedIndex = 0;
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            if (parser == null)
            {
                MessageBox.Show("The open world has no game rules file to edit.", Text);
                Close();
            }
        }

        private void OnLanguageSelected(object sender, EventArgs e)
        {
            // The grid edits the language's own message items.
            messageGrid.DataSource = parser.Messages[languageBox.SelectedIndex].Messages;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Commits a cell still being edited into its MessageItem, or the last typed text would
            // not be written.
            messageGrid.EndEdit();
            GrfSerializer writer = new GrfSerializer();
            // Serialize reads the file in the working folder for the bytes it passes over, so it
            // must finish before UpdateGRF replaces that file.
            GRFUtils.UpdateGRF(workingFolder, writer.Serialize(parser.Rules, parser.RuleItems, parser.Messages, workingFolder));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageBox = new System.Windows.Forms.ComboBox();
            this.messageGrid = new System.Windows.Forms.DataGridView();
            this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.messageGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // languageLabel
            // 
            this.languageLabel.AutoSize = true;
            this.languageLabel.Location = new System.Drawing.Point(12, 15);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(55, 13);
            this.languageLabel.TabIndex = 0;
            this.languageLabel.Text = "Language";
            // 
            // languageBox
            // 
            this.languageBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageBox.Location = new System.Drawing.Point(80, 12);
            this.languageBox.Name = "languageBox";
            this.languageBox.Size = new System.Drawing.Size(180, 21);
            this.languageBox.TabIndex = 1;
            this.languageBox.SelectedIndexChanged += new System.EventHandler(this.OnLanguageSelected);
            // 
            // messageGrid
            // 
            this.messageGrid.AllowUserToAddRows = false;
            this.messageGrid.AllowUserToDeleteRows = false;
            this.messageGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageGrid.AutoGenerateColumns = false;
            this.messageGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.messageGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.idColumn, this.messageColumn });
            this.messageGrid.Location = new System.Drawing.Point(12, 42);
            this.messageGrid.Name = "messageGrid";
            this.messageGrid.Size = new System.Drawing.Size(460, 270);
            this.messageGrid.TabIndex = 2;
            // 
            // idColumn
            // 
            this.idColumn.DataPropertyName = "MessageId";
            this.idColumn.FillWeight = 30F;
            this.idColumn.HeaderText = "Id";
            this.idColumn.Name = "idColumn";
            this.idColumn.ReadOnly = true;
            // 
            // messageColumn
            // 
            this.messageColumn.DataPropertyName = "Message";
            this.messageColumn.HeaderText = "Message";
            this.messageColumn.Name = "messageColumn";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(316, 322);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OnOkClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(397, 322);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            // 
            // LanguageEditor
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(484, 357);
            this.Controls.Add(this.languageLabel);
            this.Controls.Add(this.languageBox);
            this.Controls.Add(this.messageGrid);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.Name = "LanguageEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Language Editor";
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.messageGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
