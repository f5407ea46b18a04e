/*
 * Edits a villager's profession and career, stored as integer tags on the compound given to the
 * constructor. After the controls are built, FillControls reads the profession, which is 0 when
 * the tag is absent, and checks the matching button while the syncing flag is set. A profession
 * button change writes the value parsed from that button's Tag, swaps the image, clears the career
 * unless syncing, and relabels the career buttons. Career buttons write their index back. The
 * header collapses the control to its own bottom edge and later restores the saved height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.controllers;
using MCCToolChest.model;
using Substrate.Nbt;
using SkinManager.controls;

namespace MCCToolChest.controls.EntityHelpers
{
    public class VillagerProfessionUI : UserControl
    {
        private TagNodeCompound entity;

        private IContainer components = null;
        private EntityHelperHeader entityHelperHeader1;
        private RadioButton rbFarmer;
        private RadioButton rbLibrarian;
        private RadioButton rbSmith;
        private RadioButton rbPriest;
        private RadioButton rbNitwit;
        private RadioButton rbButcher;
        private PictureBoxWithInterpolationMode pbProfession;
        private GroupBox gbProfession;
        private GroupBox gbCareer;
        private RadioButton rbu_5;
        private RadioButton rbu_0;
        private RadioButton rbu_3;
        private RadioButton rbu_4;

        public VillagerProfessionUI(TagNodeCompound entity)
        {
            InitializeComponent();
            this.entity = entity;
            FillControls();
        }

        /// <summary>
        /// True only while FillControls sets buttons in code, so those checks do not wipe the
        /// stored career.
        /// </summary>
        bool syncing = false;
        /// <summary>
        /// Height saved when contracting and restored on expanding; it is 0 until the first
        /// contract.
        /// </summary>
        int expandedHeight;
        
        private void FillControls()
        {
            syncing = true;

            // The profession buttons cover 0 to 5, so any other stored value leaves none of them
            // checked.
            int prof = GetVillagerProfessionValue();

            SetVillagerProfessionImage(prof);

            rbFarmer.Checked = (prof == 0);
            rbLibrarian.Checked = (prof == 1);
            rbPriest.Checked = (prof == 2);
            rbSmith.Checked = (prof == 3);
            rbButcher.Checked = (prof == 4);
            rbNitwit.Checked = (prof == 5);

            syncing = false;
        }

        private int GetVillagerProfessionValue()
        {
            int prof = 0;
            
            if (entity.ContainsKey(NodeKeys.Profession))
            {
                prof = ((TagNodeInt)entity[NodeKeys.Profession]).Data;
            }

            return prof;
        }

        private void SetVillagerProfessionValue(int value)
        {
            entity[NodeKeys.Profession] = new TagNodeInt(value);
        }

        private void SetVillagerProfessionImage(int prof)
        {
            // An out-of-range value, for example 7, shows image 0; the stored tag is left as it
            // is.
            if (prof < 0 || prof > 5)
            {
                prof = 0;
            }

            pbProfession.Image = ProfessionImageManager.ProfessionImages.Images[prof];
        }

        private int GetCareerValue()
        {
            int career = 0;
            if (entity.ContainsKey(NodeKeys.Career))
            {
                career = ((TagNodeInt)entity[NodeKeys.Career]).Data;
            }
            return career;
        }

        private void SetCareerValue(int value)
        {
            entity[NodeKeys.Career] = new TagNodeInt(value);
        }

        void RadioButtonCheckedChaged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            int p;
            string name = rb.Tag as string;
            // If the Tag is not numeric, TryParse leaves p at 0, so that button acts as profession
            // 0.
            int.TryParse(name, out p);
            
            SetVillagerProfessionValue(p);
            SetVillagerProfessionImage(p);
            // A user change resets the career to 0, since the old career index may not exist for
            // the new profession.
            if (!syncing) SetCareerValue(0);
            SetCareerRadioButtonLabels(p);
        }

        private void SetCareerRadioButtonLabels(int profession)
        {
            // The profession is used directly as an index into Constants.careers.
            List<string> car = Constants.careers[profession];

            // Despite their names, rbu_0, rbu_3, rbu_4 and rbu_5 stand for career indices 0 to 3.
            // Only as many are shown as there are careers: with two careers, rbu_0 and rbu_3 show.
            rbu_0.Visible = (car.Count > 0);
            rbu_3.Visible = (car.Count > 1);
            rbu_4.Visible = (car.Count > 2);
            rbu_5.Visible = (car.Count > 3);

            rbu_0.Text = (car.Count > 0) ? car[0] : "";
            rbu_3.Text = (car.Count > 1) ? car[1] : "";
            rbu_4.Text = (car.Count > 2) ? car[2] : "";
            rbu_5.Text = (car.Count > 3) ? car[3] : "";

            // A stored career above 3 leaves no career button checked.
            int career = GetCareerValue();

            rbu_0.Checked = (career == 0);
            rbu_3.Checked = (career == 1);
            rbu_4.Checked = (career == 2);
            rbu_5.Checked = (career == 3);
        }

        private void rbsr_CheckedChaged(object sender, EventArgs e)
        {
            // This runs for the button being cleared as well as the one being checked, and each
            // time it writes the index of whichever button is currently checked.
            if (rbu_0.Checked) SetCareerValue(0);
            if (rbu_3.Checked) SetCareerValue(1);
            if (rbu_4.Checked) SetCareerValue(2);
            if (rbu_5.Checked) SetCareerValue(3);
        }
        
        private void EntityHelperHeader_ChangeViewState(object sender, EventArgs e)
        {
            if (entityHelperHeader1.ViewState == EntityHelperViewState.Contracted)
            {
                expandedHeight = this.Height;
                // The contracted height is the header's bottom edge: with the designer's values, 0
                // + 34 = 34.
                this.Height = entityHelperHeader1.Top + entityHelperHeader1.Height;
            }
            else
            {
                this.Height = expandedHeight;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each profession button's Tag string holds the profession value that
        /// RadioButtonCheckedChaged parses and stores.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbFarmer = new RadioButton();
            this.rbLibrarian = new RadioButton();
            this.rbSmith = new RadioButton();
            this.rbPriest = new RadioButton();
            this.rbNitwit = new RadioButton();
            this.rbButcher = new RadioButton();
            this.gbProfession = new GroupBox();
            this.gbCareer = new GroupBox();
            this.rbu_5 = new RadioButton();
            this.rbu_0 = new RadioButton();
            this.rbu_3 = new RadioButton();
            this.rbu_4 = new RadioButton();
            this.pbProfession = new PictureBoxWithInterpolationMode();
            this.entityHelperHeader1 = new EntityHelperHeader();
            this.gbProfession.SuspendLayout();
            this.gbCareer.SuspendLayout();
            ((ISupportInitialize)(this.pbProfession)).BeginInit();
            this.SuspendLayout();
            // 
            // rbFarmer
            // 
            this.rbFarmer.AutoSize = true;
            this.rbFarmer.Location = new Point(14, 19);
            this.rbFarmer.Name = "rbFarmer";
            this.rbFarmer.Size = new Size(57, 17);
            this.rbFarmer.TabIndex = 1;
            this.rbFarmer.TabStop = true;
            this.rbFarmer.Tag = "0";
            this.rbFarmer.Text = "Farmer";
            this.rbFarmer.UseVisualStyleBackColor = true;
            this.rbFarmer.CheckedChanged += new EventHandler(this.RadioButtonCheckedChaged);
            // 
            // rbLibrarian
            // 
            this.rbLibrarian.AutoSize = true;
            this.rbLibrarian.Location = new Point(14, 42);
            this.rbLibrarian.Name = "rbLibrarian";
            this.rbLibrarian.Size = new Size(65, 17);
            this.rbLibrarian.TabIndex = 2;
            this.rbLibrarian.TabStop = true;
            this.rbLibrarian.Tag = "1";
            this.rbLibrarian.Text = "Librarian";
            this.rbLibrarian.UseVisualStyleBackColor = true;
            this.rbLibrarian.CheckedChanged += new EventHandler(this.RadioButtonCheckedChaged);
            // 
            // rbSmith
            // 
            this.rbSmith.AutoSize = true;
            this.rbSmith.Location = new Point(14, 88);
            this.rbSmith.Name = "rbSmith";
            this.rbSmith.Size = new Size(76, 17);
            this.rbSmith.TabIndex = 4;
            this.rbSmith.TabStop = true;
            this.rbSmith.Tag = "3";
            this.rbSmith.Text = "Smith";
            this.rbSmith.UseVisualStyleBackColor = true;
            this.rbSmith.CheckedChanged += new EventHandler(this.RadioButtonCheckedChaged);
            // 
            // rbPriest
            // 
            this.rbPriest.AutoSize = true;
            this.rbPriest.Location = new Point(14, 65);
            this.rbPriest.Name = "rbPriest";
            this.rbPriest.Size = new Size(51, 17);
            this.rbPriest.TabIndex = 3;
            this.rbPriest.TabStop = true;
            this.rbPriest.Tag = "2";
            this.rbPriest.Text = "Priest";
            this.rbPriest.UseVisualStyleBackColor = true;
            this.rbPriest.CheckedChanged += new EventHandler(this.RadioButtonCheckedChaged);
            // 
            // rbNitwit
            // 
            this.rbNitwit.AutoSize = true;
            this.rbNitwit.Location = new Point(14, 134);
            this.rbNitwit.Name = "rbNitwit";
            this.rbNitwit.Size = new Size(51, 17);
            this.rbNitwit.TabIndex = 6;
            this.rbNitwit.TabStop = true;
            this.rbNitwit.Tag = "5";
            this.rbNitwit.Text = "Nitwit";
            this.rbNitwit.UseVisualStyleBackColor = true;
            this.rbNitwit.CheckedChanged += new EventHandler(this.RadioButtonCheckedChaged);
            // 
            // rbButcher
            // 
            this.rbButcher.AutoSize = true;
            this.rbButcher.Location = new Point(14, 111);
            this.rbButcher.Name = "rbButcher";
            this.rbButcher.Size = new Size(62, 17);
            this.rbButcher.TabIndex = 5;
            this.rbButcher.TabStop = true;
            this.rbButcher.Tag = "4";
            this.rbButcher.Text = "Butcher";
            this.rbButcher.UseVisualStyleBackColor = true;
            this.rbButcher.CheckedChanged += new EventHandler(this.RadioButtonCheckedChaged);
            // 
            // gbProfession
            // 
            this.gbProfession.Controls.Add(this.rbSmith);
            this.gbProfession.Controls.Add(this.rbFarmer);
            this.gbProfession.Controls.Add(this.rbButcher);
            this.gbProfession.Controls.Add(this.rbLibrarian);
            this.gbProfession.Controls.Add(this.rbNitwit);
            this.gbProfession.Controls.Add(this.rbPriest);
            this.gbProfession.Location = new Point(112, 62);
            this.gbProfession.Name = "gbProfession";
            this.gbProfession.Size = new Size(117, 160);
            this.gbProfession.TabIndex = 0;
            this.gbProfession.TabStop = false;
            this.gbProfession.Text = NodeKeys.Profession;
            // 
            // gbCareer
            // 
            this.gbCareer.Controls.Add(this.rbu_5);
            this.gbCareer.Controls.Add(this.rbu_0);
            this.gbCareer.Controls.Add(this.rbu_3);
            this.gbCareer.Controls.Add(this.rbu_4);
            this.gbCareer.Location = new Point(258, 62);
            this.gbCareer.Name = "gbCareer";
            this.gbCareer.Size = new Size(117, 160);
            this.gbCareer.TabIndex = 7;
            this.gbCareer.TabStop = false;
            this.gbCareer.Text = NodeKeys.Career;
            // 
            // rbu_5
            // 
            this.rbu_5.AutoSize = true;
            this.rbu_5.Location = new Point(14, 88);
            this.rbu_5.Name = "rbu_5";
            this.rbu_5.Size = new Size(14, 13);
            this.rbu_5.TabIndex = 11;
            this.rbu_5.TabStop = true;
            this.rbu_5.UseVisualStyleBackColor = true;
            this.rbu_5.CheckedChanged += new EventHandler(this.rbsr_CheckedChaged);
            // 
            // rbu_0
            // 
            this.rbu_0.AutoSize = true;
            this.rbu_0.Location = new Point(14, 19);
            this.rbu_0.Name = "rbu_0";
            this.rbu_0.Size = new Size(14, 13);
            this.rbu_0.TabIndex = 8;
            this.rbu_0.TabStop = true;
            this.rbu_0.UseVisualStyleBackColor = true;
            this.rbu_0.CheckedChanged += new EventHandler(this.rbsr_CheckedChaged);
            // 
            // rbu_3
            // 
            this.rbu_3.AutoSize = true;
            this.rbu_3.Location = new Point(14, 42);
            this.rbu_3.Name = "rbu_3";
            this.rbu_3.Size = new Size(14, 13);
            this.rbu_3.TabIndex = 9;
            this.rbu_3.TabStop = true;
            this.rbu_3.UseVisualStyleBackColor = true;
            this.rbu_3.CheckedChanged += new EventHandler(this.rbsr_CheckedChaged);
            // 
            // rbu_4
            // 
            this.rbu_4.AutoSize = true;
            this.rbu_4.Location = new Point(14, 65);
            this.rbu_4.Name = "rbu_4";
            this.rbu_4.Size = new Size(14, 13);
            this.rbu_4.TabIndex = 10;
            this.rbu_4.TabStop = true;
            this.rbu_4.UseVisualStyleBackColor = true;
            this.rbu_4.CheckedChanged += new EventHandler(this.rbsr_CheckedChaged);
            // 
            // pbProfession
            // 
            this.pbProfession.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.pbProfession.Location = new Point(12, 62);
            this.pbProfession.Name = "pbProfession";
            this.pbProfession.Size = new Size(80, 160);
            this.pbProfession.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbProfession.TabIndex = 9;
            this.pbProfession.TabStop = false;
            // 
            // entityHelperHeader1
            // 
            this.entityHelperHeader1.BackColor = Color.Silver;
            this.entityHelperHeader1.Dock = DockStyle.Top;
            this.entityHelperHeader1.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.entityHelperHeader1.ForeColor = Color.Black;
            this.entityHelperHeader1.Location = new Point(0, 0);
            this.entityHelperHeader1.Margin = new Padding(4);
            this.entityHelperHeader1.Name = "entityHelperHeader1";
            this.entityHelperHeader1.Size = new Size(587, 34);
            this.entityHelperHeader1.TabIndex = 0;
            this.entityHelperHeader1.Text = NodeKeys.Profession;
            this.entityHelperHeader1.ViewState = EntityHelperViewState.Expanded;
            this.entityHelperHeader1.ChangeViewState += new EventHandler(this.EntityHelperHeader_ChangeViewState);
            // 
            // VillagerProfessionUI
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbCareer);
            this.Controls.Add(this.gbProfession);
            this.Controls.Add(this.pbProfession);
            this.Controls.Add(this.entityHelperHeader1);
            this.Name = "VillagerProfessionUI";
            this.Size = new Size(587, 236);
            this.gbProfession.ResumeLayout(false);
            this.gbProfession.PerformLayout();
            this.gbCareer.ResumeLayout(false);
            this.gbCareer.PerformLayout();
            ((ISupportInitialize)(this.pbProfession)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
