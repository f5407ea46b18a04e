/*
 * Shows find-and-replace results as text in one scrolling multiline box. The constructor builds
 * the controls first, then writes one block per options-file key: the key, that entry's GetResults
 * text and a blank line.
 */
using MCCToolChest.model.SearchReplace;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.forms
{
    public class FindReplaceResult : Form
    {
        private IContainer components;
        private TextBox textBox1;

        public FindReplaceResult(Dictionary<string, SearchReplaceResult> srResults)
        {
            // This has to run first, because textBox1 is null until InitializeComponent creates
            // it.
            InitializeComponent();
            var doc = new System.Text.StringBuilder();

            // Blocks appear in the dictionary's enumeration order, which Dictionary does not
            // guarantee to be sorted.
            foreach (string key in srResults.Keys)
            {
                doc.AppendLine("Options file: " + key);
                doc.AppendLine(srResults[key].GetResults());
                doc.AppendLine();
            }

            textBox1.Text = doc.ToString();
        }
        private void FindReplaceResult_Load(object sender, EventArgs e)
        {
	            Icon = MCCToolChest.Properties.Resources.MCCTLogo;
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
            textBox1 = new TextBox();
            SuspendLayout();
            textBox1.Location = new Point(13, 13);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Size = new Size(780, 547);
            textBox1.TabIndex = 0;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(805, 572);
            Controls.Add(textBox1);
            Name = "FindReplaceResult";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Find Replace Results";
            Load += new EventHandler(FindReplaceResult_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
