/*
 * Lists each entity compound by its id, followed by its position when it has a three-number Pos.
 * Selecting an entry first saves the previous entity's armour helper, then disposes every helper
 * and builds new ones for the selected compound according to the keys it has. The helpers work on
 * the compounds inside the list passed in, and Entities returns that same list for the caller to
 * read after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.controls.EntityHelpers;
using MCCToolChest.model;
using Substrate.Nbt;

namespace MCCToolChest
{
    /// <summary>
    /// Edits the entities of one chunk. The list shows the entities; the selected one gets a
    /// helper for each part it has: position, armour and held items, and for a villager its
    /// profession and offers. The helpers change the entity compounds in place.
    /// </summary>
    public class EntityEditorDialog : Form
    {
        private TagNodeList entities;
        /// <summary>
        /// The one helper whose changes must be saved explicitly; null when the selected entity has
        /// no armour keys.
        /// </summary>
        private ArmorUI armorUI;

        private IContainer components = null;
        private ListBox lbEntities;
        private FlowLayoutPanel pnlHelpers;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        public EntityEditorDialog(TagNodeList entities, TagNodeList tileEntities)
        {
            InitializeComponent();
            this.entities = entities;
            foreach (TagNode node in entities)
            {
                TagNodeCompound entity = node as TagNodeCompound;
                TagNodeList pos = entity["Pos"] as TagNodeList;
                string text = Convert.ToString(entity["id"]);
                if (pos != null && pos.Count == 3)
                {
                    // For example, Pos (12.345, 64, -3.06) is shown as "(12.3, 64, -3.1)".
                    text += String.Format(" ({0:0.#}, {1:0.#}, {2:0.#})", (double)(TagNodeDouble)pos[0], (double)(TagNodeDouble)pos[1], (double)(TagNodeDouble)pos[2]);
                }
                lbEntities.Items.Add(text);
            }
        }

        public TagNodeList Entities
        {
            get { return entities; }
        }

        private void OnEntitySelected(object sender, EventArgs e)
        {
            // Must run before the helpers are disposed, or the previous entity's armour edits are
            // lost.
            SaveHelpers();
            while (pnlHelpers.Controls.Count > 0)
            {
                // Disposing a control removes it from its parent's Controls, so the loop keeps
                // taking index 0 until the panel is empty.
                pnlHelpers.Controls[0].Dispose();
            }
            // Cleared so that a later SaveHelpers does not save through a disposed helper.
            armorUI = null;
            // The index is -1 when the selection is cleared, which leaves the panel empty.
            if (lbEntities.SelectedIndex < 0)
            {
                return;
            }

            TagNodeCompound entity = entities[lbEntities.SelectedIndex] as TagNodeCompound;
            TagNodeList pos = entity["Pos"] as TagNodeList;
            if (pos != null && pos.Count == 3)
            {
                // The position grid shows the entity's own chunk.
                int chunkX = (int)Math.Floor((TagNodeDouble)pos[0] / 16d);
                // Floor keeps negative positions in the right chunk: x = -0.5 gives -0.03125,
                // floored to chunk -1, where a cast alone would give 0; x = 35.2 gives chunk 2.
                int chunkZ = (int)Math.Floor((TagNodeDouble)pos[2] / 16d);
                pnlHelpers.Controls.Add(new PositionUI(entity, null, chunkX, chunkZ));
            }
            // Either armour key gets the same helper.
            if (entity.ContainsKey("ArmorItems") || entity.ContainsKey("Equipment"))
            {
                armorUI = new ArmorUI(entity);
                pnlHelpers.Controls.Add(armorUI);
            }
            if (entity.ContainsKey(NodeKeys.Profession))
            {
                pnlHelpers.Controls.Add(new VillagerProfessionUI(entity));
                pnlHelpers.Controls.Add(new OfferEditorUI(entity));
            }
        }

        /// <summary>
        /// The armour helper keeps its slots apart from the entity until it saves them.
        /// </summary>
        private void SaveHelpers()
        {
            if (armorUI != null)
            {
                armorUI.SaveArmor();
            }
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            // Saves the armour slots into the entity before the OK button's DialogResult closes
            // the dialog.
            SaveHelpers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbEntities = new ListBox();
            this.pnlHelpers = new FlowLayoutPanel();
            this.pnlButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbEntities
            // 
            this.lbEntities.Dock = DockStyle.Left;
            this.lbEntities.IntegralHeight = false;
            this.lbEntities.Location = new Point(0, 0);
            this.lbEntities.Name = "lbEntities";
            this.lbEntities.Size = new Size(220, 621);
            this.lbEntities.TabIndex = 0;
            this.lbEntities.SelectedIndexChanged += new EventHandler(this.OnEntitySelected);
            // 
            // pnlHelpers
            // 
            this.pnlHelpers.AutoScroll = true;
            this.pnlHelpers.Dock = DockStyle.Fill;
            this.pnlHelpers.FlowDirection = FlowDirection.TopDown;
            this.pnlHelpers.Location = new Point(220, 0);
            this.pnlHelpers.Name = "pnlHelpers";
            this.pnlHelpers.Size = new Size(764, 621);
            this.pnlHelpers.TabIndex = 1;
            this.pnlHelpers.WrapContents = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new Point(0, 621);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(984, 40);
            this.pnlButtons.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(816, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.OnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(897, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EntityEditorDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(984, 661);
            this.Controls.Add(this.pnlHelpers);
            this.Controls.Add(this.lbEntities);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "EntityEditorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Entity Editor";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
