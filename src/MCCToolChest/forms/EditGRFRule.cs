/*
 * Edits the value of one rule from the game rules file in place. The constructor looks up the
 * rule's name by the item's Id in the given dictionary and shows it with the current value. OK
 * writes the typed text back into the same GRFRuleItem that the caller passed in. Cancel closes
 * the form without writing anything.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MCCToolChest.MCSBCode.GRFSupport;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Edits the value of a rule of the game rules file; the rule's name is shown as it stands.
    /// </summary>
    public class EditGRFRule : System.Windows.Forms.Form
    {
        private GRFRuleItem item;
        private Label lblRule;
        private TextBox txtRule;
        private Label lblValue;
        private TextBox txtValue;
        private Button btnCancel;
        private Button btnOK;

        public EditGRFRule(GRFRuleItem ruleItem, Dictionary<int, GRFRule> rules)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            item = ruleItem;

            // The dictionary indexer throws KeyNotFoundException if rules has no entry for the
            // item's Id.
            txtRule.Text = rules[ruleItem.Id].Name;
            txtValue.Text = ruleItem.Value;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The value is stored exactly as typed, with no trimming or checks.
            item.Value = txtValue.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void EditGRFRule_Load(object sender, System.EventArgs e)
        {
            this.Icon = MCCToolChest.Properties.Resources.icon1;
        }

        private void InitializeComponent()
        {
            this.lblRule = new System.Windows.Forms.Label();
            this.txtRule = new System.Windows.Forms.TextBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRule
            // 
            this.lblRule.AutoSize = true;
            this.lblRule.Location = new System.Drawing.Point(12, 9);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(32, 13);
            this.lblRule.TabIndex = 0;
            this.lblRule.Text = "Rule:";
            // 
            // txtRule
            // 
            this.txtRule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRule.Location = new System.Drawing.Point(12, 25);
            this.txtRule.Name = "txtRule";
            this.txtRule.ReadOnly = true;
            this.txtRule.Size = new System.Drawing.Size(362, 20);
            this.txtRule.TabIndex = 1;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(12, 57);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(37, 13);
            this.lblValue.TabIndex = 2;
            this.lblValue.Text = "Value:";
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.Location = new System.Drawing.Point(12, 73);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(362, 20);
            this.txtValue.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(324, 109);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(265, 109);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(50, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // EditGRFRule
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 144);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.txtRule);
            this.Controls.Add(this.lblRule);
            this.Name = "EditGRFRule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit GRF Rule";
            this.Load += new System.EventHandler(this.EditGRFRule_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
