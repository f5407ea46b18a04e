/*
 * Keeps a scrollable, vertical list of MatchEntry rows under a WHEN / WITH / CHECK header, with
 * add and remove buttons. Adding a row creates it, sizes it to the panel, forces a layout and then
 * activates it. Activation goes through OnEntryActivated, which records the single highlighted row
 * in activeEntry. SetConditions replaces every row from a list, and GetConditions reads the rows
 * back in panel order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.events;
using MCCToolChest.model.SearchReplace;
using MCCToolChest.Properties;

namespace MCCToolChest.controls
{
    public class MetaTagList : UserControl
    {
		/// <summary>
		/// Holds the currently highlighted row, which is the one the remove button takes out.
		/// </summary>
		private MatchEntry activeEntry;
		private IContainer components;
		private FlowLayoutPanel flMetaTagEntries;
		private Button removeMetaTagButton;
		private Button addMetaTagButton;
		private Panel cDividerWrapper;
		private Label label3;
		private Label label4;
		private Label lLabel;
		
		public MetaTagList()
        {
            InitializeComponent();
        }

		public void AddCondition(MatchCondition condition = null)
        {
			MatchEntry matchEntry;
            if (condition != null)
            {
				matchEntry = new MatchEntry(new MatchEntryActive(OnEntryActivated), condition);
			}
			else {
				matchEntry = new MatchEntry(new MatchEntryActive(OnEntryActivated));
			}
			matchEntry.Width = GetChildWidth();
            flMetaTagEntries.Controls.Add(matchEntry);
			// Calls the protected Control.OnLayout through reflection so the flow panel places the
			// new row immediately, before that row is activated.
			typeof(Control).GetMethod("OnLayout", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(flMetaTagEntries, new object[] { new LayoutEventArgs(flMetaTagEntries, null) });
			// Activates the new row so it becomes the highlighted one, which also turns off the
			// previously active row.
			matchEntry.RaiseActivated();
        }
		
		private void FlMetaTagEntries_Resize(object sender, EventArgs e)
        {
            ResizeChildren();
        }
		
		private void ResizeChildren()
        {
			int childSize = GetChildWidth();
			foreach (UserControl uc in flMetaTagEntries.Controls)
            {
                uc.Width = childSize;
            }
            // The header's three labels share the width left after a fixed 95-pixel middle label.
            // At 418 pixels, (418-90)/2 gives 164, so WHEN spans 0 to 164, WITH spans 164 to 259,
            // and CHECK starts at 259.
            int width = (cDividerWrapper.Width - 90) / 2;
            lLabel.Width = width;
            label4.Width = 95;
            label4.Left = lLabel.Width;
            label3.Width = width;
            label3.Left = label4.Width + label4.Left;
		}

		private int GetChildWidth()
		{
			// Leaves 10 pixels of slack, or 30 when the vertical scrollbar is visible. A 418-pixel
			// panel therefore gives rows 408 or 388 pixels wide.
			return flMetaTagEntries.Width - (flMetaTagEntries.VerticalScroll.Visible ? 30 : 10);
		}

		public List<MatchCondition> GetConditions()
        {
            List<MatchCondition> list = new List<MatchCondition>();
            foreach (UserControl uc in flMetaTagEntries.Controls)
            {
                MatchEntry me = uc as MatchEntry;
                list.Add(me.GetCondition());
            }
            return list;
        }

		private void AddMetaTagButton_Click(object sender, EventArgs e)
        {
            AddCondition();
        }

		private void OnEntryActivated(MatchEntry entry)
        {
            // Clears the old highlight first so that no more than one row appears highlighted.
            if (activeEntry != null)
            {
                activeEntry.SetActive(false);
            }
            activeEntry = entry;
            activeEntry.SetActive(true);
        }

		private void RemoveMetaTagButton_Click(object sender, EventArgs e)
        {
            if (activeEntry != null)
            {
                flMetaTagEntries.Controls.Remove(activeEntry);
            }
            // After a removal, the last remaining row becomes active so the remove button still
            // has a target.
            if (flMetaTagEntries.Controls.Count > 0)
            {
                ((MatchEntry)flMetaTagEntries.Controls[flMetaTagEntries.Controls.Count - 1]).RaiseActivated();
            }
        }

		internal void SetConditions(List<MatchCondition> conditions)
        {
			// Clearing first makes this a replacement rather than an append. Because each
			// AddCondition call activates its row, the last condition ends up active.
			flMetaTagEntries.Controls.Clear();
			foreach (MatchCondition matchCondition in conditions)
			{
				AddCondition(matchCondition);
			}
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
            flMetaTagEntries = new FlowLayoutPanel();
            removeMetaTagButton = new Button();
            addMetaTagButton = new Button();
            cDividerWrapper = new Panel();
            label3 = new Label();
            label4 = new Label();
            lLabel = new Label();
            cDividerWrapper.SuspendLayout();
            SuspendLayout();
            flMetaTagEntries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flMetaTagEntries.AutoScroll = true;
            flMetaTagEntries.BorderStyle = BorderStyle.FixedSingle;
            flMetaTagEntries.Location = new Point(0, 19);
            flMetaTagEntries.Name = "flMetaTagEntries";
            flMetaTagEntries.Size = new Size(418, 233);
            flMetaTagEntries.TabIndex = 0;
            flMetaTagEntries.Resize += new EventHandler(FlMetaTagEntries_Resize);
            removeMetaTagButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            removeMetaTagButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            removeMetaTagButton.Image = Resources._1335132320_Minus_Circle;
            removeMetaTagButton.Location = new Point(418, 25);
            removeMetaTagButton.Name = "removeMetaTagButton";
            removeMetaTagButton.Size = new Size(24, 24);
            removeMetaTagButton.TabIndex = 4;
            removeMetaTagButton.UseVisualStyleBackColor = true;
            removeMetaTagButton.Click += new EventHandler(RemoveMetaTagButton_Click);
            addMetaTagButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            addMetaTagButton.Image = Resources._1335139621_plus_circle;
            addMetaTagButton.Location = new Point(418, 0);
            addMetaTagButton.Name = "addMetaTagButton";
            addMetaTagButton.Size = new Size(24, 24);
            addMetaTagButton.TabIndex = 3;
            addMetaTagButton.UseVisualStyleBackColor = true;
            addMetaTagButton.Click += new EventHandler(AddMetaTagButton_Click);
            cDividerWrapper.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cDividerWrapper.BackColor = SystemColors.AppWorkspace;
            cDividerWrapper.BorderStyle = BorderStyle.FixedSingle;
            cDividerWrapper.Controls.Add(label3);
            cDividerWrapper.Controls.Add(label4);
            cDividerWrapper.Controls.Add(lLabel);
            cDividerWrapper.Location = new Point(0, 0);
            cDividerWrapper.Margin = new Padding(0);
            cDividerWrapper.Name = "cDividerWrapper";
            cDividerWrapper.Size = new Size(418, 20);
            cDividerWrapper.TabIndex = 5;
            label3.Location = new Point(249, 3);
            label3.Name = "label3";
            label3.Size = new Size(35, 13);
            label3.TabIndex = 2;
            label3.Text = "CHECK";
            label4.Location = new Point(71, 3);
            label4.Name = "label4";
            label4.Size = new Size(35, 13);
            label4.TabIndex = 1;
            label4.Text = "WITH";
            lLabel.Location = new Point(3, 3);
            lLabel.Name = "lLabel";
            lLabel.Padding = new Padding(5, 0, 0, 0);
            lLabel.Size = new Size(62, 13);
            lLabel.TabIndex = 0;
            lLabel.Text = "WHEN:";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cDividerWrapper);
            Controls.Add(removeMetaTagButton);
            Controls.Add(addMetaTagButton);
            Controls.Add(flMetaTagEntries);
            Margin = new Padding(0);
            Name = "MetaTagList";
            Size = new Size(441, 253);
            cDividerWrapper.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
