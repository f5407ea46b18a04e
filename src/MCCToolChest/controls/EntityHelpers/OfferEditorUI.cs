/*
 * A WinForms control that edits the trade offers stored in an NBT entity compound under "Offers"
 * then "Recipes". Construction builds one OfferItemUI row per recipe compound in a top-down flow
 * panel and shows the offer count. Adding appends a new compound to both the NBT list and the
 * panel, and removing deletes the active row's compound from both. Row callbacks track the active
 * row and the active offer item, and an open enchantment form is refreshed whenever a different
 * item is picked. Collapsing the header shrinks the control to the header's bottom edge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Substrate.Nbt;
using MCCToolChest.model;
using MCCToolChest.events;
using MCCToolChest;

namespace MCCToolChest.controls.EntityHelpers
{
    public  class OfferEditorUI : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Height before the last collapse, restored on expand; it stays 0 until the header is
        /// first contracted.
        /// </summary>
        private int _savedHeight;
        private Substrate.Nbt.TagNodeCompound _entity;
        private OfferItem _activeOfferItem;
        private OfferItemUI _activeOfferUI;
        /// <summary>
        /// Non-null only while the enchantment form is open; OfferEnchantEditorClosed clears it.
        /// </summary>
        private EnchantOfferForm _enchantmentOfferEditor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel pnlOffers;
        private EntityHelperHeader entityHelperHeader1;
        private InventoryListUI itemListUI1;
        private System.Windows.Forms.Panel pnlHeaderContents;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label lblOffersCount;
        private System.Windows.Forms.Button btnEnchantmentEditor;

        public OfferEditorUI(Substrate.Nbt.TagNodeCompound entity)
        {
            InitializeComponent();
            _entity = entity;
            // _entity must be set before these calls. UpdateOfferSize goes through GetRecipeList,
            // so an entity with no "Offers" or "Recipes" gains empty ones just by being opened
            // here.
            UpdateInventoryDisplay();
            UpdateOfferSize();
        }

        #region UI Logic Methods

        /// <summary>
        /// Only reads existing tags and creates none, so an entity without offers leaves the panel
        /// empty.
        /// </summary>
        private void UpdateInventoryDisplay()
        {
            if (_entity.ContainsKey("Offers"))
            {
                TagNodeCompound offers = _entity["Offers"] as TagNodeCompound;
                if (offers.ContainsKey("Recipes"))
                {
                    TagNodeList recipes = offers["Recipes"] as TagNodeList;

                    int width = pnlOffers.ClientSize.Width;
                    foreach (TagNodeCompound c in recipes)
                    {
                        OfferItemUI offer = new OfferItemUI(c, new OfferSelected(OfferSelectedByUser), new OfferItemSelected(OfferItemSelectedForEdit));
                        offer.Width = width;

                        pnlOffers.Controls.Add(offer);

                    }
                    // Rows are first given the full client width, then narrowed by 10 pixels; a
                    // client width of 315 gives rows 305 wide.
                    this.RealignControlWidth();
                }

            }
          
        }
        private void RealignControlWidth()
        {
            int width = pnlOffers.ClientSize.Width - 10;
            for (int i = 0; i < pnlOffers.Controls.Count; i++)
            {
                pnlOffers.Controls[i].Width = width;
            }
        }

        /// <summary>
        /// Creates any missing container, so later adds land inside _entity rather than in a
        /// detached list.
        /// </summary>
        private TagNodeList GetRecipeList()
        {
            if (!_entity.ContainsKey("Offers"))
            {
                _entity["Offers"] = new TagNodeCompound();
            }
            TagNodeCompound offers = _entity["Offers"] as TagNodeCompound;
            if (!offers.ContainsKey("Recipes"))
            {
                // Typed as a compound list because every recipe is a compound.
                offers["Recipes"] = new TagNodeList(TagType.TAG_COMPOUND);
            }
            TagNodeList recehmentscipies = offers["Recipes"] as TagNodeList;

            return recehmentscipies;
        }

        private void UpdateOfferSize()
        {
            lblOffersCount.Text = "Offers: " + GetRecipeList().Count.ToString();

        }

        /// <summary>
        /// Collapsing sets the height to the header's bottom, e.g. top 0 plus height 35 gives 35,
        /// hiding everything below it.
        /// </summary>
        private void ExpandedStateChanged(object sender, System.EventArgs e)
        {
            if (entityHelperHeader1.ViewState == EntityHelperViewState.Contracted)
            {
                _savedHeight = this.Height;
                this.Height = entityHelperHeader1.Top + entityHelperHeader1.Height;
            }
            else
            {
                this.Height = _savedHeight;
            }
        }

        #endregion

        #region button.Click Events

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            #region Add Offer

            int width = pnlOffers.ClientSize.Width;

            var offer = OfferFactory.OfferData.CreateOffer(false, 10000, 0);

            // The compound goes into the NBT list first, and the row then wraps that same object,
            // so edits made in the row reach the entity.
            GetRecipeList().Add(offer);

            OfferItemUI newOfferItem = new OfferItemUI(offer, new OfferSelected(OfferSelectedByUser), new OfferItemSelected(OfferItemSelectedForEdit));
            newOfferItem.Width = width;

            pnlOffers.Controls.Add(newOfferItem);


            UpdateOfferSize();
            RealignControlWidth();
            ScrollToBottom(pnlOffers);
            // Selecting the new row makes it the target of a following Remove click.
            OfferSelectedByUser(newOfferItem);

            #endregion
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            #region Delete Offer

            // Takes the first active row; if no row is active, nothing is removed.
            int index = -1;
            OfferItemUI offer = null;
            for (int i = 0; i < pnlOffers.Controls.Count; i++)
            {
                if (pnlOffers.Controls[i] is OfferItemUI)
                {
                    if (((OfferItemUI)pnlOffers.Controls[i]).Active)
                    {
                        index = i;
                        offer = (OfferItemUI)pnlOffers.Controls[i];
                        break;
                    }
                }
            }
            if (index >= 0)
            {
                // The NBT list is matched by the row's compound, not by index.
                RemoveOffer(((OfferItemUI)pnlOffers.Controls[index]).GetOffer().GetOfferCompound());

                pnlOffers.Controls.Remove(offer);
                // After removal the next row moves into the same index and becomes active;
                // removing the last row leaves none active.
                if (pnlOffers.Controls.Count > index)
                {
                    ((OfferItemUI)pnlOffers.Controls[index]).SetActive(true);
                }
                UpdateOfferSize();
            }

            #endregion
        }

        private void ShowEnchantmentOfferEditor(object sender, System.EventArgs e)
        {
            // Show is modeless and returns at once, so this static flag is true only while the
            // form is built, filled and shown.
            OfferItemUI.ENCHANT_FORM_SHOWING = true;
            _enchantmentOfferEditor = new EnchantOfferForm(new EnchantmentChanged(OfferEnchantmentChanged));
            // Disabled so only one form can be open; OfferEnchantEditorClosed re-enables it.
            btnEnchantmentEditor.Enabled = false;
            _enchantmentOfferEditor.Closed += new EventHandler(OfferEnchantEditorClosed);

            if (_activeOfferItem != null)
            {
                _enchantmentOfferEditor.Update(_activeOfferItem);
            }
            _enchantmentOfferEditor.Show(this);
            OfferItemUI.ENCHANT_FORM_SHOWING = false;
        }

        /// <summary>
        /// Callback from the enchantment form, used to repaint the active row's pictures.
        /// </summary>
        private void OfferEnchantmentChanged()
        {
            if (_activeOfferUI != null)
            {
                _activeOfferUI.InvalidatePictures();
            }
        }

        #endregion

        #region OfferItemUI Events

        /// <summary>
        /// Clears every row before activating the sender, so at most one row is active.
        /// </summary>
        private void OfferSelectedByUser(OfferItemUI sender)
        {
            #region select offer

            for (int i = 0; i < pnlOffers.Controls.Count; i++)
            {
                if (pnlOffers.Controls[i] is OfferItemUI)
                {
                    ((OfferItemUI)pnlOffers.Controls[i]).SetActive(false);
                }
            }
            sender.SetActive(true);
            _activeOfferUI = sender;

            #endregion
        }

        /// <summary>
        /// Keeps an open enchantment form showing the item just picked.
        /// </summary>
        private void OfferItemSelectedForEdit(OfferItem item)
        {
            #region offer item selected

            _activeOfferItem = item;
            if (_activeOfferItem != null && _enchantmentOfferEditor != null)
            {
                _enchantmentOfferEditor.Update(_activeOfferItem);
            }

            #endregion
        }
        #endregion

        #region Internal Logic Methods

        private void RemoveOffer(TagNodeCompound offer)
        {
            TagNodeList recipes = GetRecipeList();
            recipes.Remove(offer);
        }

        /// <summary>
        /// Docks a temporary control at the bottom of the panel, scrolls it into view, detaches it,
        /// and lets using dispose it.
        /// </summary>
        public void ScrollToBottom(Panel p)
        {
            using (var scrollHack = new Control { Parent = p, Dock = DockStyle.Bottom })
            {
                p.ScrollControlIntoView(scrollHack);
                scrollHack.Parent = null;
            }
        }

        #endregion

        #region Click Events
        private void OfferEnchantEditorClosed(object sender, System.EventArgs e)
        {
            btnEnchantmentEditor.Enabled = true;
            _enchantmentOfferEditor = null;
        }
        #endregion

        #region push from inventory system changes 

        /// <summary>
        /// Called after inventory changes elsewhere, to have each row's offer redraw its item
        /// display.
        /// </summary>
        public void UpdateInventory()
        {
            foreach (UserControl uc in pnlOffers.Controls)
            {
                OfferItemUI itemUI = uc as OfferItemUI;

                itemUI.GetOffer().UpdateItemDisplay();
            }
        }
        #endregion

        #region cruft

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the header docked at the top, the button strip at y 51, the offer list from y 79
        /// and the inventory list to the right at x 341. It also wires the button clicks and the
        /// header's ChangeViewState.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlOffers = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlHeaderContents = new System.Windows.Forms.Panel();
            this.lblOffersCount = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnEnchantmentEditor = new System.Windows.Forms.Button();
            this.itemListUI1 = new InventoryListUI();
            this.entityHelperHeader1 = new EntityHelperHeader();
            this.pnlHeaderContents.SuspendLayout();
            this.SuspendLayout();
            this.pnlOffers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.pnlOffers.AutoScroll = true;
            this.pnlOffers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOffers.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlOffers.Location = new System.Drawing.Point(8, 79);
            this.pnlOffers.Name = "pnlOffers";
            this.pnlOffers.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.pnlOffers.Size = new System.Drawing.Size(317, 460);
            this.pnlOffers.TabIndex = 1;
            this.pnlOffers.WrapContents = false;
            this.pnlHeaderContents.BackColor = System.Drawing.Color.Gray;
            this.pnlHeaderContents.Controls.Add(this.btnEnchantmentEditor);
            this.pnlHeaderContents.Controls.Add(this.lblOffersCount);
            this.pnlHeaderContents.Controls.Add(this.btnAdd);
            this.pnlHeaderContents.Controls.Add(this.btnRemove);
            this.pnlHeaderContents.Location = new System.Drawing.Point(8, 51);
            this.pnlHeaderContents.Name = "pnlHeaderContents";
            this.pnlHeaderContents.Size = new System.Drawing.Size(317, 28);
            this.pnlHeaderContents.TabIndex = 7;
            this.lblOffersCount.AutoSize = true;
            this.lblOffersCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOffersCount.ForeColor = System.Drawing.Color.White;
            this.lblOffersCount.Location = new System.Drawing.Point(64, 7);
            this.lblOffersCount.Name = "lblOffersCount";
            this.lblOffersCount.Size = new System.Drawing.Size(55, 16);
            this.lblOffersCount.TabIndex = 9;
            this.lblOffersCount.Text = "Offers: 0";
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.Image = global::MCCToolChest.Properties.Resources.add_Active;
            this.btnAdd.Location = new System.Drawing.Point(33, 2);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(24, 24);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(btnAdd_Click);
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRemove.Image = global::MCCToolChest.Properties.Resources.remove_Active;
            this.btnRemove.Location = new System.Drawing.Point(7, 2);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(24, 24);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(btnRemove_Click);
            this.btnEnchantmentEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnEnchantmentEditor.BackgroundImage = global::MCCToolChest.Properties.Resources.editItem_Active;
            this.btnEnchantmentEditor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEnchantmentEditor.Location = new System.Drawing.Point(288, 3);
            this.btnEnchantmentEditor.Name = "btnEnchantmentEditor";
            this.btnEnchantmentEditor.Size = new System.Drawing.Size(24, 24);
            this.btnEnchantmentEditor.TabIndex = 10;
            this.btnEnchantmentEditor.UseVisualStyleBackColor = true;
            this.btnEnchantmentEditor.Click += new System.EventHandler(ShowEnchantmentOfferEditor);
            this.itemListUI1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.itemListUI1.Location = new System.Drawing.Point(341, 51);
            this.itemListUI1.Name = "itemListUI1";
            this.itemListUI1.Size = new System.Drawing.Size(274, 491);
            this.itemListUI1.TabIndex = 6;
            this.entityHelperHeader1.BackColor = System.Drawing.Color.Silver;
            this.entityHelperHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.entityHelperHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entityHelperHeader1.ForeColor = System.Drawing.Color.Black;
            this.entityHelperHeader1.Location = new System.Drawing.Point(0, 0);
            this.entityHelperHeader1.Margin = new System.Windows.Forms.Padding(4);
            this.entityHelperHeader1.Name = "entityHelperHeader1";
            this.entityHelperHeader1.Size = new System.Drawing.Size(626, 35);
            this.entityHelperHeader1.TabIndex = 5;
            this.entityHelperHeader1.Text = "Offers";
            this.entityHelperHeader1.ViewState = EntityHelperViewState.Expanded;
            this.entityHelperHeader1.ChangeViewState += new System.EventHandler(ExpandedStateChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHeaderContents);
            this.Controls.Add(this.itemListUI1);
            this.Controls.Add(this.entityHelperHeader1);
            this.Controls.Add(this.pnlOffers);
            this.Name = "OfferEditorUI";
            this.Size = new System.Drawing.Size(626, 549);
            this.pnlHeaderContents.ResumeLayout(false);
            this.pnlHeaderContents.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
