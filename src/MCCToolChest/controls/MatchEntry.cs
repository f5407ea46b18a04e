/*
 * Builds one editable condition row from three controls and turns it back into a MatchCondition on
 * request. The check box is filled with the names of ConditionValueType, so GetCondition hands
 * back one of those names as a string. Focus entering any of the three boxes, or a call to
 * RaiseActivated, passes the row to the MatchEntryActive delegate given at construction, and the
 * owner can mark a row with SetActive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.events;
using MCCToolChest.model.SearchReplace;

namespace MCCToolChest.controls
{
    /// <summary>
    /// One row of the condition list: the node to test, the check and the value to check against.
    /// </summary>
    public class MatchEntry : UserControl
    {
		private MatchEntryActive entryActive;
		private IContainer components;
		private TextBox txtNodeSelector;
		private ComboBox cboCondition;
		private TextBox txtValue;

		public MatchEntry(MatchEntryActive matchEntryActive)
		{
			InitializeComponent();
			entryActive = matchEntryActive;
			// Items are enum names as strings, which is why GetCondition can read SelectedItem
			// back with an "as string" cast.
			cboCondition.Items.AddRange(Enum.GetNames(typeof(ConditionValueType)));
			cboCondition.SelectedIndex = 0;
		}

		public MatchEntry(MatchEntryActive matchEntryActive, MatchCondition condition) : this(matchEntryActive)
		{
			txtNodeSelector.Text = condition.NodeSelector;
			// SelectedItem only changes the selection when the value matches a listed name, so an
			// unknown condition leaves the first check selected.
			cboCondition.SelectedItem = condition.Condition;
			txtValue.Text = condition.Value;
		}

		private void MatchEntry_Resize(object sender, EventArgs e)
        {
            // The two text boxes share what the 90 wide check box and the gaps leave over.
            int width = (this.Width - (cboCondition.Width + 20)) / 2;
            txtNodeSelector.Width = width;
            // At the designed width of 542 each text box gets (542 - 110) / 2 = 216, the check box
            // starts at 4 + 216 + 5 = 225, and the value box at 320.
            cboCondition.Left = txtNodeSelector.Left + width + 5;
            txtValue.Width = width;
            txtValue.Left = cboCondition.Left + cboCondition.Width + 5;
        }

		public MatchCondition GetCondition()
		{
			return new MatchCondition(txtNodeSelector.Text, cboCondition.SelectedItem as string, txtValue.Text);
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

		private void Entry_Enter(object sender, EventArgs e)
        {
			// Wired to Enter on all three boxes, so tabbing into the row reports it the same way a
			// click does.
			entryActive(this);
        }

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
            txtNodeSelector = new TextBox();
            cboCondition = new ComboBox();
            txtValue = new TextBox();
            SuspendLayout();
            txtNodeSelector.Location = new Point(4, 3);
            txtNodeSelector.Name = "txtNodeSelector";
            txtNodeSelector.Size = new Size(179, 20);
            txtNodeSelector.TabIndex = 0;
            txtNodeSelector.Enter += new EventHandler(Entry_Enter);
            cboCondition.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCondition.FormattingEnabled = true;
            cboCondition.Location = new Point(189, 2);
            cboCondition.Name = "cboCondition";
            cboCondition.Size = new Size(90, 21);
            cboCondition.TabIndex = 1;
            cboCondition.Enter += new EventHandler(Entry_Enter);
            txtValue.Location = new Point(285, 3);
            txtValue.Name = "txtValue";
            txtValue.Size = new Size(253, 20);
            txtValue.TabIndex = 2;
            txtValue.Enter += new EventHandler(Entry_Enter);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtValue);
            Controls.Add(cboCondition);
            Controls.Add(txtNodeSelector);
            Name = "MatchEntry";
            Size = new Size(542, 26);
            Resize += new EventHandler(MatchEntry_Resize);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
