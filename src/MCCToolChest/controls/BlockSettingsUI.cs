using System;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.model;

//Shows the id, data value and image of one block; editing the numbers changes the block itself.

namespace MCCToolChest.controls
{
    public class BlockSettingsUI : GroupBox
    {
        public event EventHandler BlockChanged; //The user has changed the block's id or data value.

        Block block;
        bool updating;
        Label idLabel;
        Label dataLabel;
        NumericUpDown idValue;
        NumericUpDown dataValue;
        PictureBox blockImage;

        public BlockSettingsUI()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.idLabel = new Label();
            this.dataLabel = new Label();
            this.idValue = new NumericUpDown();
            this.dataValue = new NumericUpDown();
            this.blockImage = new PictureBox();
            this.SuspendLayout();
            // 
            // idLabel
            // 
            this.idLabel.AutoSize = true;
            this.idLabel.Location = new Point(8, 20);
            this.idLabel.Text = "Id";
            // 
            // idValue
            // 
            this.idValue.Location = new Point(45, 18);
            this.idValue.Maximum = 255;
            this.idValue.Size = new Size(55, 20);
            this.idValue.ValueChanged += new EventHandler(this.HandleValueChanged);
            // 
            // dataLabel
            // 
            this.dataLabel.AutoSize = true;
            this.dataLabel.Location = new Point(8, 46);
            this.dataLabel.Text = "Data";
            // 
            // dataValue
            // 
            this.dataValue.Location = new Point(45, 44);
            this.dataValue.Maximum = 15;
            this.dataValue.Size = new Size(55, 20);
            this.dataValue.ValueChanged += new EventHandler(this.HandleValueChanged);
            // 
            // blockImage
            // 
            this.blockImage.Location = new Point(108, 20);
            this.blockImage.Size = new Size(32, 32);
            this.blockImage.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // BlockSettingsUI
            // 
            this.Controls.Add(this.idLabel);
            this.Controls.Add(this.idValue);
            this.Controls.Add(this.dataLabel);
            this.Controls.Add(this.dataValue);
            this.Controls.Add(this.blockImage);
            this.ResumeLayout(false);
        }

        public Block Block
        {
            get { return block; }
            set { block = value; UpdateSettingsUI(); }
        }

        /// <summary>
        /// Shows the block's current values again, after it was changed elsewhere.
        /// </summary>
        public void UpdateSettingsUI()
        {
            if (block == null)
                return;

            // Stops HandleValueChanged from writing these values back into the block while they
            // are set.
            updating = true;
            // NumericUpDown throws for a value outside 0..255 or 0..15, so the shown value is
            // clamped. The block keeps its own value until the user edits.
            idValue.Value = Math.Max(idValue.Minimum, Math.Min(idValue.Maximum, block.Id));
            dataValue.Value = Math.Max(dataValue.Minimum, Math.Min(dataValue.Maximum, block.Data));
            blockImage.Image = BlockImageCache.GetBlock(block.Id, block.Data);
            updating = false;
        }

        private void HandleValueChanged(object sender, EventArgs e)
        {
            if (updating || block == null)
                return;

            // Both fields are written, so editing one also stores the other control's clamped
            // value.
            block.Id = (int)idValue.Value;
            block.Data = (int)dataValue.Value;
            blockImage.Image = BlockImageCache.GetBlock(block.Id, block.Data);

            if (BlockChanged != null)
                BlockChanged(this, EventArgs.Empty);
        }
    }
}
