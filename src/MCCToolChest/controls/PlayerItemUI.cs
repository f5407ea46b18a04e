/*
 * Shows one saved player as a clickable list item, filling its labels and health and food bars
 * from the player's NBT compound. The constructor must first call InitializeComponent so that the
 * child controls exist. Next, LoadPlayer sets the name and position labels and the health and food
 * numbers. DrawBars then uses those numbers as keys into static bitmap caches that all instances
 * share. Left clicks anywhere on the item pass its path to the playerSelected callback, while the
 * context menu item passes the control and its path to playerDelete.
 */
#pragma warning disable 1591

namespace MCCToolChest.controls {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using MCCToolChest.model;
    using Substrate;
    using Substrate.Nbt;
    using MCCToolChest.events;
    using MCCToolChest;
    using SkinManager.controls;
    
    public class PlayerItemUI : UserControl {
        
        /// <summary>
        /// Cache keyed by health value and shared by every instance, so each distinct value is
        /// drawn once and the same Bitmap is then reused by all items showing that value.
        /// </summary>
        private static Dictionary<int, Bitmap> healthBars = new Dictionary<int, Bitmap>();
        
        /// <summary>
        /// Food counterpart of healthBars, filled and read the same way in DrawBars.
        /// </summary>
        private static Dictionary<int, Bitmap> foodBars = new Dictionary<int, Bitmap>();
        
        /// <summary>
        /// Stays 0 when the tag is absent or of an unhandled type, and 0 draws ten empty icons.
        /// </summary>
        private int health = 0;
        
        private int food = 0;
        
        private PlayerSelected playerSelected;
        
        private PlayerDelete playerDelete;
        
        private string playerPath = "";
        
        /// <summary>
        /// Holds whether the latest mouse-down was a right press, so that the click which opens the
        /// context menu does not also select the player.
        /// </summary>
        private bool rightClicked = false;
        
        private System.ComponentModel.IContainer components = null;
        
        private System.Windows.Forms.Label lblPlayerName;
        
        private System.Windows.Forms.Label lblWorld;
        
        private System.Windows.Forms.Label lblGameMode;
        
        private System.Windows.Forms.Label lblPlayerPosition;
        
        private SkinManager.controls.PictureBoxWithInterpolationMode pbPlayer;
        
        private System.Windows.Forms.ContextMenuStrip cmsContext;
        
        private System.Windows.Forms.ToolStripMenuItem tsmiViewData;
        
        private SkinManager.controls.PictureBoxWithInterpolationMode pbHealth;
        
        private SkinManager.controls.PictureBoxWithInterpolationMode pbFood;
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PlayerItemUI(PlayerDisplayData playerData, PlayerSelected playerSelected, PlayerDelete playerDelete) {
            
            // Must come first, since LoadPlayer writes into the labels created here.
            this.InitializeComponent();
            this.playerPath = playerData.Path;
            this.playerSelected = playerSelected;
            this.playerDelete = playerDelete;
            this.LoadPlayer(playerData.Player);
            // Runs after LoadPlayer because the bar caches are keyed on the health and food it
            // reads.
            this.DrawBars();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadPlayer(TagNodeCompound player) {
            
            // The name label always starts with this looked-up prefix, and the name tag's text is
            // appended only when that tag exists.
            string playerText = StringResources.StringLookup.Get(22140);
            if (player.ContainsKey(StringResources.StringLookup.Get(22164))) {
                playerText = (playerText + ((string)(player[StringResources.StringLookup.Get(22164)] as TagNodeString)));
            }
            this.lblPlayerName.Text = playerText;
            // Health may be stored as either a float or a short tag; a float is truncated toward
            // zero, so 19.5 becomes 19.
            if (player.ContainsKey(StringResources.StringLookup.Get(22176))) {
                if ((player[StringResources.StringLookup.Get(22176)] is TagNodeFloat)) {
                    this.health = ((int)((float)(player[StringResources.StringLookup.Get(22176)] as TagNodeFloat)));
                }
                if ((player[StringResources.StringLookup.Get(22176)] is TagNodeShort)) {
                    this.health = ((int)(player[StringResources.StringLookup.Get(22176)] as TagNodeShort));
                }
            }
            if (player.ContainsKey(StringResources.StringLookup.Get(22192))) {
                // Food is read only as an int tag.
                this.food = ((int)(player[StringResources.StringLookup.Get(22192)] as TagNodeInt));
            }
            if (player.ContainsKey(StringResources.StringLookup.Get(13288))) {
                // The first three list entries are read as doubles, and each cast truncates toward
                // zero, so -3.7 becomes -3; if the tag is absent, the label keeps its designer
                // text.
                TagNodeList position = (player[StringResources.StringLookup.Get(13288)] as TagNodeList);
                int x = ((int)((double)(position[0] as TagNodeDouble)));
                int y = ((int)((double)(position[1] as TagNodeDouble)));
                int z = ((int)((double)(position[2] as TagNodeDouble)));
                string locationString = string.Format(StringResources.StringLookup.Get(22214), x, y, z);
                this.lblPlayerPosition.Text = locationString;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DrawBars() {
            
            // Checks the cache first so that a bar is only built for a value not seen before by
            // any instance.
            if ((healthBars.ContainsKey(this.health) == false)) {
                Bitmap img = this.CreateBar(this.health, MCCToolChest.Properties.Resources.HeartFull, MCCToolChest.Properties.Resources.HeartHalf, MCCToolChest.Properties.Resources.HeartEmpty);
                healthBars[this.health] = img;
            }
            this.pbHealth.Image = healthBars[this.health];
            if ((foodBars.ContainsKey(this.food) == false)) {
                Bitmap img = this.CreateBar(this.food, MCCToolChest.Properties.Resources.FoodFull, MCCToolChest.Properties.Resources.FoodHalf, MCCToolChest.Properties.Resources.FoodEmpty);
                foodBars[this.food] = img;
            }
            this.pbFood.Image = foodBars[this.food];
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Bitmap CreateBar(int healthNumber, Bitmap fullHeart, Bitmap halfHeart, Bitmap noHeart) {
            
            // Ten 16-pixel slots; each unit of the value is half an icon, so slot n is half when
            // the value equals 2n+1 and full when it is at least 2n+2. For 7, slots 0-2 are full,
            // slot 3 is half and slots 4-9 are empty; 20 or more fills every slot, and 0 or less
            // leaves all empty.
            Bitmap healthBar = new Bitmap(160, 16);
            using (Graphics g = Graphics.FromImage(healthBar)) {
                for (int numHearts = 0; (numHearts < 10); numHearts = (numHearts + 1)) {
                    // The empty icon is laid under every slot first, so any see-through part of a
                    // half or full icon shows it beneath.
                    g.DrawImage(noHeart, (numHearts * 16), 0, 16, 16);
                    Image img = noHeart;
                    if ((healthNumber == ((numHearts * 2) 
                                + 1))) {
                        img = halfHeart;
                    }
                    else {
                        if ((healthNumber >= ((numHearts * 2) 
                                    + 2))) {
                            img = fullHeart;
                        }
                    }
                    g.DrawImage(img, (numHearts * 16), 0, 16, 16);
                }
            }
            return healthBar;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnItemMouseEnter(object sender, EventArgs e) {
            // Hover highlight; every child shares these handlers, so hovering over a label or
            // picture colours the whole item.
            this.SetBackColor(System.Drawing.Color.LightBlue);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnItemMouseLeave(object sender, EventArgs e) {
            this.SetBackColor(System.Drawing.Color.White);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetBackColor(Color color) {
            this.BackColor = color;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnItemClick(object sender, EventArgs e) {
            // Clicks that followed a right-button press are ignored here; these clicks open the
            // context menu instead.
            if ((this.rightClicked == false)) {
                this.playerSelected(this.playerPath);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnItemMouseDown(object sender, MouseEventArgs e) {
            // WinForms raises MouseDown before Click, so this flag reflects the button of the
            // click that follows.
            this.rightClicked = (e.Button == System.Windows.Forms.MouseButtons.Right);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnViewDataClick(object sender, EventArgs e) {
            // Passes both this control and its path to the playerDelete callback, which receives
            // the control itself.
            this.playerDelete(this, this.playerPath);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // components owns the context menu, so it is released along with the control.
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout: the control and all seven children hook the same Click, MouseDown,
        /// MouseEnter and MouseLeave handlers so the item acts as one target, and the three picture
        /// boxes use nearest-neighbor interpolation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lblPlayerName = new System.Windows.Forms.Label();
            this.lblWorld = new System.Windows.Forms.Label();
            this.lblGameMode = new System.Windows.Forms.Label();
            this.lblPlayerPosition = new System.Windows.Forms.Label();
            this.cmsContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiViewData = new System.Windows.Forms.ToolStripMenuItem();
            this.pbFood = new SkinManager.controls.PictureBoxWithInterpolationMode();
            this.pbHealth = new SkinManager.controls.PictureBoxWithInterpolationMode();
            this.pbPlayer = new SkinManager.controls.PictureBoxWithInterpolationMode();
            this.cmsContext.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFood)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHealth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayer)).BeginInit();
            this.SuspendLayout();
            this.lblPlayerName.AutoSize = true;
            this.lblPlayerName.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerName.Location = new System.Drawing.Point(81, 9);
            this.lblPlayerName.Name = "lblPlayerName";
            this.lblPlayerName.Size = new System.Drawing.Size(35, 13);
            this.lblPlayerName.TabIndex = 0;
            this.lblPlayerName.Text = "label1";
            this.lblPlayerName.Click += this.OnItemClick;
            this.lblPlayerName.MouseDown += this.OnItemMouseDown;
            this.lblPlayerName.MouseEnter += this.OnItemMouseEnter;
            this.lblPlayerName.MouseLeave += this.OnItemMouseLeave;
            this.lblWorld.AutoSize = true;
            this.lblWorld.BackColor = System.Drawing.Color.Transparent;
            this.lblWorld.Location = new System.Drawing.Point(81, 28);
            this.lblWorld.Name = "lblWorld";
            this.lblWorld.Size = new System.Drawing.Size(41, 13);
            this.lblWorld.TabIndex = 1;
            this.lblWorld.Text = "world";
            this.lblWorld.Click += this.OnItemClick;
            this.lblWorld.MouseDown += this.OnItemMouseDown;
            this.lblWorld.MouseEnter += this.OnItemMouseEnter;
            this.lblWorld.MouseLeave += this.OnItemMouseLeave;
            this.lblGameMode.AutoSize = true;
            this.lblGameMode.BackColor = System.Drawing.Color.Transparent;
            this.lblGameMode.Location = new System.Drawing.Point(81, 47);
            this.lblGameMode.Name = "lblGameMode";
            this.lblGameMode.Size = new System.Drawing.Size(45, 13);
            this.lblGameMode.TabIndex = 2;
            this.lblGameMode.Text = "GMode";
            this.lblGameMode.Click += this.OnItemClick;
            this.lblGameMode.MouseDown += this.OnItemMouseDown;
            this.lblGameMode.MouseEnter += this.OnItemMouseEnter;
            this.lblGameMode.MouseLeave += this.OnItemMouseLeave;
            this.lblPlayerPosition.AutoSize = true;
            this.lblPlayerPosition.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerPosition.Location = new System.Drawing.Point(81, 66);
            this.lblPlayerPosition.Name = "lblPlayerPosition";
            this.lblPlayerPosition.Size = new System.Drawing.Size(51, 13);
            this.lblPlayerPosition.TabIndex = 3;
            this.lblPlayerPosition.Text = "Position";
            this.lblPlayerPosition.Click += this.OnItemClick;
            this.lblPlayerPosition.MouseDown += this.OnItemMouseDown;
            this.lblPlayerPosition.MouseEnter += this.OnItemMouseEnter;
            this.lblPlayerPosition.MouseLeave += this.OnItemMouseLeave;
            this.cmsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.tsmiViewData});
            this.cmsContext.Name = "contextMenuStrip1";
            this.cmsContext.Size = new System.Drawing.Size(108, 26);
            this.tsmiViewData.Name = "viewPlayerDataToolStripMenuItem";
            this.tsmiViewData.Size = new System.Drawing.Size(107, 22);
            this.tsmiViewData.Text = "View Data";
            this.tsmiViewData.Click += this.OnViewDataClick;
            this.pbFood.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.pbFood.Location = new System.Drawing.Point(128, 47);
            this.pbFood.Name = "pbFood";
            this.pbFood.Size = new System.Drawing.Size(190, 16);
            this.pbFood.TabIndex = 6;
            this.pbFood.TabStop = false;
            this.pbFood.Click += this.OnItemClick;
            this.pbFood.MouseDown += this.OnItemMouseDown;
            this.pbFood.MouseEnter += this.OnItemMouseEnter;
            this.pbFood.MouseLeave += this.OnItemMouseLeave;
            this.pbHealth.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.pbHealth.Location = new System.Drawing.Point(128, 26);
            this.pbHealth.Name = "pbHealth";
            this.pbHealth.Size = new System.Drawing.Size(190, 16);
            this.pbHealth.TabIndex = 5;
            this.pbHealth.TabStop = false;
            this.pbHealth.Click += this.OnItemClick;
            this.pbHealth.MouseDown += this.OnItemMouseDown;
            this.pbHealth.MouseEnter += this.OnItemMouseEnter;
            this.pbHealth.MouseLeave += this.OnItemMouseLeave;
            this.pbPlayer.BackgroundImage = ((System.Drawing.Image)(MCCToolChest.Properties.Resources.PlayerHead));
            this.pbPlayer.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.pbPlayer.Location = new System.Drawing.Point(8, 10);
            this.pbPlayer.Name = "pbPlayer";
            this.pbPlayer.Size = new System.Drawing.Size(64, 64);
            this.pbPlayer.TabIndex = 4;
            this.pbPlayer.TabStop = false;
            this.pbPlayer.Click += this.OnItemClick;
            this.pbPlayer.MouseDown += this.OnItemMouseDown;
            this.pbPlayer.MouseEnter += this.OnItemMouseEnter;
            this.pbPlayer.MouseLeave += this.OnItemMouseLeave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContextMenuStrip = this.cmsContext;
            this.Controls.Add(this.pbFood);
            this.Controls.Add(this.pbHealth);
            this.Controls.Add(this.pbPlayer);
            this.Controls.Add(this.lblPlayerPosition);
            this.Controls.Add(this.lblGameMode);
            this.Controls.Add(this.lblWorld);
            this.Controls.Add(this.lblPlayerName);
            this.Name = "PlayerItemUI";
            this.Size = new System.Drawing.Size(320, 88);
            this.Click += this.OnItemClick;
            this.MouseDown += this.OnItemMouseDown;
            this.MouseEnter += this.OnItemMouseEnter;
            this.MouseLeave += this.OnItemMouseLeave;
            this.cmsContext.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbFood)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHealth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

#pragma warning restore 1591
