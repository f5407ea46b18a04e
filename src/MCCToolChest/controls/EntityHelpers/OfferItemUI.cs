/*
 * A row control for editing one trade offer built from an NBT compound tag, with two buy slots,
 * one sell slot, a max-uses box and a reward checkbox. Clicks, focus changes and drops on a slot
 * record that slot in selectedType, call selectOffer to raise osLaunch while the row is inactive,
 * and call callBack to repaint the slots and raise oisLaunch with that slot's item. SetActive,
 * which is public, expands the row, shows the count boxes and starts the timer that later focuses
 * the selected slot's box. Count edits write straight into offerItem and trigger a repaint.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.events;

namespace MCCToolChest.controls.EntityHelpers
{
    public partial class OfferItemUI : UserControl
    {
        /// <summary>
        /// Shared by every instance and only read here; while it is true, the click and enter
        /// handlers return early, so no slot selection changes and no callbacks are raised.
        /// </summary>
        public static bool ENCHANT_FORM_SHOWING = false;

        /// <summary>
        /// redPen draws the selection frame; clearPen has the same colour as the slot background
        /// (230,230,230), so drawing with it wipes out a frame left from an earlier selection.
        /// </summary>
        private static Pen redPen = new Pen(Color.Red);
        private static Pen clearPen = new Pen(Color.FromArgb(255, 230, 230, 230));

        private static Font defaultIndicateFont = new Font(FontFamily.GenericMonospace, 8, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Used by drawShadow for the count digits, which are two points larger than
        /// defaultIndicateFont.
        /// </summary>
        private static Font shadowFont = new Font(FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);


        /// <summary>
        /// The slot chosen last. It decides which slot gets the red frame and which count box
        /// tmr_Tick focuses, and SetActive(false) resets it to None.
        /// </summary>
        private OfferItemType selectedType;
        /// <summary>
        /// Drops and key edits write into the items returned by its getters, and the paint handlers
        /// read from the same getters.
        /// </summary>
        private OfferFactory.OfferData offerItem;

        /// <summary>
        /// True while the row is expanded. It turns off hover recolouring and stops selectOffer
        /// from raising osLaunch again.
        /// </summary>
        private bool activeIndicator = false;
        /// <summary>
        /// Set only for the length of SetActive, so Enter events on tbMaxUses and cbReward that
        /// fire while visibility and text are changing do not select the row.
        /// </summary>
        private bool ignoreSelection = false;

        /// <summary>
        /// Both delegates are invoked with no null check, so the constructor must be given non-null
        /// handlers or selection will throw.
        /// </summary>
        private OfferSelected osLaunch;
        private OfferItemSelected oisLaunch;

        /// <summary>
        /// The setter changes only the flag; it does none of the resizing, recolouring or text-box
        /// visibility work that SetActive does.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.activeIndicator;
            }
            set
            {
                this.activeIndicator = value;
            }
        }

        internal OfferFactory.OfferData GetOffer()
        {
            return this.offerItem;
        }

        /// <summary>
        /// Replaces the data without refreshing images or text boxes; the paint handlers read
        /// offerItem, so counts and tints follow on the next repaint, but the images do not.
        /// </summary>
        internal void SetOffer(OfferFactory.OfferData value)
        {
            this.offerItem = value;
        }


        public OfferItemUI(Substrate.Nbt.TagNodeCompound offerTag,OfferSelected offerSelected, OfferItemSelected offerItemSelected)
        {
            // Must run first, because updateTags writes into the controls that InitializeComponent
            // creates.
            InitializeComponent();
            this.offerItem = new OfferFactory.OfferData(offerTag);
            this.osLaunch = offerSelected;
            this.oisLaunch = offerItemSelected;
            this.updateTags();
        }

        /// <summary>
        /// Copies the max-uses count, the reward flag and the three images into the controls. It
        /// enables AllowDrop so that the DragOver and DragDrop handlers fire.
        /// </summary>
        private void updateTags()
        {
            this.tbMaxUses.Text = offerItem.getMaxUses().ToString();
            this.cbReward.Checked = offerItem.getSpecialPriceAviable();
            this.pbBuyA.Image = offerItem.getBuyAItem().Image;
            this.pbBuyB.Image = offerItem.getBuyBItem().Image;
            this.pbSell.Image = offerItem.getSellItem().Image;
            this.pbBuyA.AllowDrop = true;
            this.pbBuyB.AllowDrop = true;
            this.pbSell.AllowDrop = true;
        }


        #region Renderers


        /// <summary>
        /// Drawing order is the enchant tint, then the count, then the frame, so the frame stays on
        /// top. The tint is 80/255 opaque and fills the 42×42 area inside the 44×44 bordered box.
        /// </summary>
        private void pbBuyA_Paint(object sender, PaintEventArgs e)
        {
            if (this.offerItem.getBuyAItem().Enchanted)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(80, Color.SlateBlue)), 0, 0, 42, 42);
            }
            drawNumberCount(e.Graphics, this.offerItem.getBuyAItem().Count.ToString());
            Pen selectedPen = null;
            if (this.activeIndicator && this.selectedType == OfferItemType.Buy)
            {
                selectedPen = redPen;
            }
            else
            {
                selectedPen = clearPen;
            }
            drawActivePen(e.Graphics, selectedPen);
        }

        private void pbBuyB_Paint(object sender, PaintEventArgs e)
        {
            // The second buy item is optional: if its Id is 0 or less, no tint or count is drawn.
            // The frame is still drawn, so an empty slot can show as selected.
            if (this.offerItem.getBuyBItem().Id > 0)
            {
                if (this.offerItem.getBuyBItem().Enchanted)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(80, Color.SlateBlue)), 0, 0, 42, 42);
                }
                drawNumberCount(e.Graphics, this.offerItem.getBuyBItem().Count.ToString());
            }
            Pen selectedPen = null;
            if (this.activeIndicator && this.selectedType == OfferItemType.BuyB)
            {
                selectedPen = redPen;
            }
            else
            {
                selectedPen = clearPen;
            }
            drawActivePen(e.Graphics, selectedPen);
        }

        private void pbSell_Paint(object sender, PaintEventArgs e)
        {
            if (this.offerItem.getSellItem().Enchanted)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(80, Color.SlateBlue)), 0, 0, 42, 42);
            }
            drawNumberCount(e.Graphics, this.offerItem.getSellItem().Count.ToString());
            Pen selectedPen = null;
            if (this.activeIndicator && this.selectedType == OfferItemType.Sell)
            {
                selectedPen = redPen;
            }
            else
            {
                selectedPen = clearPen;
            }
            drawActivePen(e.Graphics, selectedPen);
        }


        #region Rendering Helpers
        /// <summary>
        /// Draws the count six times in black around two white copies at (3,2) and (4,2), giving a
        /// bold white number with a black outline. Because drawShadow subtracts each offset from
        /// 44, a larger offset moves the text left or up: black at (5,2) is anchored at (39,42) and
        /// white at (3,2) at (41,42).
        /// </summary>
        private void drawNumberCount(Graphics g, string s)
        {
            Color blackColor = Color.Black;
            Color whiteColor = Color.White;
            drawShadow(g, blackColor, 3, 1, s);
            drawShadow(g, blackColor, 4, 1, s);
            drawShadow(g, blackColor, 2, 2, s);
            drawShadow(g, blackColor, 5, 2, s);
            drawShadow(g, blackColor, 3, 3, s);
            drawShadow(g, blackColor, 4, 3, s);
            drawShadow(g, whiteColor, 3, 2, s);
            drawShadow(g, whiteColor, 4, 2, s);
        }


        private void drawText(Graphics g,Color col, int xPos, int yPos, string s)
        {
            g.DrawString(s, defaultIndicateFont, new SolidBrush(col), xPos + 2, yPos + 1);
        }

        /// <summary>
        /// With Far/Far alignment, the point (44−x, 44−y) becomes the bottom-right corner of the
        /// text. Counts therefore right-align in the slot's lower corner whatever their digit
        /// count; for example, "64" with offsets (3,2) ends at (41,42).
        /// </summary>
        private void drawShadow(Graphics g,Color col, int xPos, int yPos, string s)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Far;
            g.DrawString(s, shadowFont, new SolidBrush(col), 44 - xPos, 44 - yPos, sf);
        }

        private void drawCenterAnchor(Graphics g,Color col, int xPos, int yPos, string s)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            g.DrawString(s, defaultIndicateFont, new SolidBrush(col), 22 + xPos, 22 + yPos, sf);
        }

        private void drawActivePen(Graphics g,Pen c)
        {
            // A 39×39 rectangle at (1,1) covers pixels 1 to 40, so the frame sits inside the
            // border and the tinted area.
            Rectangle rectmain = new Rectangle(1, 1, 39, 39);
            g.DrawRectangle(c, rectmain);
        }
        #endregion

        #endregion

        #region Drag & Drop
        /// <summary>
        /// Copies id and damage from the dragged InventoryItem, forces the count to 1 and mirrors
        /// it into the count box. selectOffer runs before selectedType changes, and callBack then
        /// repaints so the frame appears on this slot.
        /// </summary>
        private void pbBuyA_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(InventoryItem)))
            {
                InventoryItem ii = ((InventoryItem)e.Data.GetData(typeof(InventoryItem)));
                this.offerItem.getBuyAItem().Id = ii.ID;
                this.offerItem.getBuyAItem().Damage = ii.Damage;
                this.offerItem.getBuyAItem().Count = 1;
                this.tbBuyA_NumberOfItems.Text = "1";
                this.pbBuyA.Image = this.offerItem.getBuyAItem().Image;
                selectOffer();
                this.selectedType = OfferItemType.Buy;
                callBack(this.offerItem.getBuyAItem());
            }
        }

        /// <summary>
        /// Only InventoryItem payloads get Copy. Any other payload gets None, which refuses the
        /// drop, so DragDrop is not raised for it.
        /// </summary>
        private void pbBuyA_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(InventoryItem)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void pbBuyB_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(InventoryItem)))
            {
                InventoryItem ii = ((InventoryItem)e.Data.GetData(typeof(InventoryItem)));
                this.offerItem.getBuyBItem().Id = ii.ID;
                this.offerItem.getBuyBItem().Damage = ii.Damage;
                this.offerItem.getBuyBItem().Count = 1;
                this.tbBuyB_NumberOfItems.Text = "1";
                this.pbBuyB.Image = this.offerItem.getBuyBItem().Image;
                selectOffer();
                this.selectedType = OfferItemType.BuyB;
                callBack(this.offerItem.getBuyBItem());
            }
        }

        private void pbBuyB_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(InventoryItem)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Unlike the buy slots, the sell slot keeps the dragged item's own count rather than
        /// resetting it to 1.
        /// </summary>
        private void pbSell_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(InventoryItem)))
            {
                InventoryItem ii = ((InventoryItem)e.Data.GetData(typeof(InventoryItem)));
                this.offerItem.getSellItem().Id = ii.ID;
                this.offerItem.getSellItem().Damage = ii.Damage;
                this.offerItem.getSellItem().Count = ii.Count;
                this.tbSell_NumberOfItems.Text = ii.Count.ToString();
                this.pbSell.Image = this.offerItem.getSellItem().Image;
                selectOffer();
                this.selectedType = OfferItemType.Sell;
                callBack(this.offerItem.getSellItem());
            }
        }

        private void pbSell_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(InventoryItem)))
            {
                 e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

        #region Selection Changed - make focus when not focused

        /// <summary>
        /// The background changes only on inactive rows, so an active row keeps the LightBlue that
        /// SetActive set. Child controls are wired to these handlers too, so hovering over them
        /// also highlights the row.
        /// </summary>
        private void OfferItemUI_MouseEnter(object sender, EventArgs e)
        {
            if (!this.activeIndicator)
            {
                setBackColor(Color.LightBlue);
            }
        }

        private void OfferItemUI_MouseLeave(object sender, EventArgs e)
        {
            if (!this.activeIndicator)
            {
                setBackColor(Color.White);
            }
        }

        private void setBackColor(Color color)
        {
            this.BackColor = color;
        }

        /// <summary>
        /// Clicks on the row background, the label, the checkbox and the max-uses box all act as a
        /// click on the first buy slot.
        /// </summary>
        private void UserControl1_Click(object sender, EventArgs e)
        {
            pbBuyA_Label_Click(this, null);
        }

        /// <summary>
        /// Order: record the slot, raise osLaunch if the row is inactive, focus the count box, then
        /// notify. The focus call works only if the box is visible; when it does, the box's Enter
        /// handler pbBuyA_Click also runs callBack for the same item.
        /// </summary>
        private void pbBuyA_Label_Click(object sender, EventArgs e)
        {
            if (ENCHANT_FORM_SHOWING) return;
            this.selectedType = OfferItemType.Buy;
            selectOffer();
            this.tbBuyA_NumberOfItems.Focus();
            callBack(this.offerItem.getBuyAItem());
        }

        private void pbBuyB_Label_Click(object sender, EventArgs e)
        {
            if (ENCHANT_FORM_SHOWING) return;
            this.selectedType = OfferItemType.BuyB;
            selectOffer();
            this.tbBuyB_NumberOfItems.Focus();
            callBack(this.offerItem.getBuyBItem());
        }

        private void pbSell_Label_Click(object sender, EventArgs e)
        {
            if (ENCHANT_FORM_SHOWING) return;
            this.selectedType = OfferItemType.Sell;
            selectOffer();
            this.tbSell_NumberOfItems.Focus();
            callBack(this.offerItem.getSellItem());
        }
        #endregion


        private void selectOffer()
        {
            // Raises osLaunch only for an inactive row, so further clicks inside an already active
            // row do not select it again.
            if (!this.activeIndicator)
            {
                this.osLaunch.Invoke(this);
            }
        }

        /// <summary>
        /// Repaints all three slots before notifying, so the frame moves off the slot that was
        /// selected before.
        /// </summary>
        private void callBack(OfferItem oi)
        {
            InvalidatePictures();
            this.oisLaunch.Invoke(oi);
        }

        /// <summary>
        /// Sets this Offer entry to active/non-active
        /// </summary>
        public void SetActive(bool active)
        {
            // The guard is set before any control changes and cleared at the end. At height 80 the
            // count boxes show (y 53 to 73); at 61 they are cut off. The timer is started only on
            // activation, and a collapsed row drops its slot selection.
            this.ignoreSelection = true;
            this.activeIndicator = active;
            if (active) { 
                this.BackColor = Color.LightBlue;
                this.Height = 80;
                tmr.Start();
            }
            else
            {
                this.BackColor = Color.White;
                this.Height = 61;
                this.selectedType = OfferItemType.None;
            }
            this.tbBuyA_NumberOfItems.Visible = active;
            this.tbBuyB_NumberOfItems.Visible = active;
            this.tbSell_NumberOfItems.Visible = active;
            this.updateTextFields();
            this.ignoreSelection = false;
        }

        /// <summary>
        /// Does nothing on an inactive row; on activation it loads the current counts into the
        /// newly shown boxes.
        /// </summary>
        private void updateTextFields()
        {
            if (this.activeIndicator) {
                this.tbBuyA_NumberOfItems.Text = this.offerItem.getBuyAItem().Count.ToString();
                this.tbBuyB_NumberOfItems.Text = this.offerItem.getBuyBItem().Count.ToString();
                this.tbSell_NumberOfItems.Text = this.offerItem.getSellItem().Count.ToString();
            }
        }

        /// <summary>
        /// Fires once because it stops itself first; the timer's Interval is left at its default of
        /// 100 ms. None and NoAction match no branch, so no box gets focus.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            tmr.Stop();
            if (this.selectedType == OfferItemType.Buy)
            {
                this.tbBuyA_NumberOfItems.Focus();
            }
            else if (this.selectedType == OfferItemType.BuyB)
            {
                this.tbBuyB_NumberOfItems.Focus();
            }
            else if (this.selectedType == OfferItemType.Sell)
            {
                this.tbSell_NumberOfItems.Focus();
            }
        }

        /// <summary>
        /// If TryParse fails, nc is 0, so empty or non-numeric text stores count 0. The byte cast
        /// wraps values outside 0 to 255 in an unchecked context: 300 becomes 44 and -1 becomes
        /// 255. The same applies to the other two boxes.
        /// </summary>
        private void tbBuyA_NumberOfItems_KeyUp(object sender, KeyEventArgs e)
        {
            int nc;
            int.TryParse(this.tbBuyA_NumberOfItems.Text, out nc);
            this.offerItem.getBuyAItem().Count = (byte)nc;
            this.pbBuyA.Invalidate();
        }

        private void tbBuyB_NumberOfItems_KeyUp(object sender, KeyEventArgs e)
        {
            int nc;
            int.TryParse(this.tbBuyB_NumberOfItems.Text, out nc);
            this.offerItem.getBuyBItem().Count = (byte)nc;
            this.pbBuyB.Invalidate();
        }

        private void tbSell_NumberOfItems_KeyUp(object sender, KeyEventArgs e)
        {
            int nc;
            int.TryParse(this.tbSell_NumberOfItems.Text, out nc);
            this.offerItem.getSellItem().Count = (byte)nc;
            this.pbSell.Invalidate();
        }

        /// <summary>
        /// Wired to the count box's Enter event. It records the slot and notifies, but does not
        /// call selectOffer.
        /// </summary>
        private void pbBuyA_Click(object sender, EventArgs e)
        {
            if (!ENCHANT_FORM_SHOWING)
            {
                this.selectedType = OfferItemType.Buy;
                callBack(this.offerItem.getBuyAItem());
            }
        }

        private void pbBuyA_DoubleClick(object sender, EventArgs e)
        {
        }

        private void pbBuyB_Click(object sender, EventArgs e)
        {
            if (!ENCHANT_FORM_SHOWING)
            {
                this.selectedType = OfferItemType.BuyB;
                callBack(this.offerItem.getBuyBItem());
            }
        }

        private void pbBuyB_DoubleClick(object sender, EventArgs e)
        {
        }

        private void pbSell_Click(object sender, EventArgs e)
        {
            if (!ENCHANT_FORM_SHOWING)
            {
                this.selectedType = OfferItemType.Sell;
                callBack(this.offerItem.getSellItem());
            }
        }

        private void pbSell_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Also internal, so code outside the class can force a repaint when frames or counts need
        /// refreshing.
        /// </summary>
        internal void InvalidatePictures()
        {
            this.pbBuyA.Invalidate();
            this.pbBuyB.Invalidate();
            this.pbSell.Invalidate();
        }

        /// <summary>
        /// Entering the max-uses box of an inactive row selects that row as a click on the first
        /// buy slot would. This is skipped while SetActive runs and while the row is already
        /// active.
        /// </summary>
        private void tbMaxUses_Enter(object sender, EventArgs e)
        {
            if (!this.activeIndicator && !this.ignoreSelection && !ENCHANT_FORM_SHOWING)
            {
                pbBuyA_Label_Click(this, null);
            }
        }

        private void cbReward_Enter(object sender, EventArgs e)
        {
            if (!this.activeIndicator && !this.ignoreSelection && !ENCHANT_FORM_SHOWING)
            {
                // NoAction selects the row with no slot framed and no box to focus. callBack is
                // not called, so oisLaunch is not raised here.
                this.selectedType = OfferItemType.NoAction;
                selectOffer();
            }
        }
    }
}
