/*
 * A library window that opens the options when the library folder is missing and closes if it is
 * still missing. It loads the items through LibraryManager and lists them by category. The editing
 * fields are filled from a listed item, from the tag returned by selectedNbt, or from an item
 * picked in the cloud dialog. Save writes a file and updates LibraryManager, Delete removes both,
 * and Use parses the hex text and hands the tag to useNbt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Library2;
using MCCToolChest.model;
using MCCToolChest.Properties;
using MCCToolChest.utils;
using MCCToolChest.workers;
using MCCToolChestDB.Model;
using NBTModel.Interop;
using Substrate.Nbt;

namespace MCCToolChest.forms
{
    /// <summary>
    /// The NBT snippet library: items kept as *.item files in the library folder, filled from the
    /// tag selected in the NBT editor or from the cloud library, and handed back to the editor. The
    /// NBT of an item is the hex text of one unnamed tag.
    /// </summary>
    public class Library : Form
    {
        /// <summary>
        /// Shown as the first category, and also passed to GetItemsByCategory when every item is
        /// needed, as Save does.
        /// </summary>
        private const string AllCategories = "[ All ]";

        private Func<TagNode> selectedNbt;
        private Action<string, TagNode> useNbt;

        private IContainer components;
        private Label lblCategory;
        private ComboBox cboCategory;
        private ListBox lstItems;
        private Label lblName;
        private TextBox txtName;
        private Label lblAuthor;
        private TextBox txtAuthor;
        private Label lblItemCategory;
        private TextBox txtCategory;
        private Label lblLink;
        private TextBox txtLink;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblInstructions;
        private TextBox txtInstructions;
        private Label lblNBT;
        private TextBox txtNBT;
        private Button btnCloud;
        private Button btnFromEditor;
        private Button btnUse;
        private Button btnDelete;
        private Button btnSave;

        /// <param name="selectedNbt">gives the tag selected in the NBT editor, or null</param>
        /// <param name="useNbt">puts a snippet, with its name, into the NBT editor</param>
        public Library(Func<TagNode> selectedNbt, Action<string, TagNode> useNbt)
        {
            InitializeComponent();
            this.selectedNbt = selectedNbt;
            this.useNbt = useNbt;
        }

        /// <summary>
        /// The folder is checked again after the options dialog, because the options may leave it
        /// unset; the form then closes before anything is loaded.
        /// </summary>
        private void Library_Load(object sender, EventArgs e)
        {
            Icon = Resources.MCCTLogo;
            // The library folder is chosen in the options.
            if (!Directory.Exists(Utils.GetLibraryFolder()))
            {
                new Options().ShowDialog(this);
            }
            if (!Directory.Exists(Utils.GetLibraryFolder()))
            {
                Close();
                return;
            }
            // Items must be loaded before the categories are read from them.
            LibraryManager.EnsureLoaded();
            FillCategories();
        }

        private void FillCategories()
        {
            cboCategory.Items.Clear();
            cboCategory.Items.Add(AllCategories);
            cboCategory.Items.AddRange(LibraryManager.GetCategories());
            // Selecting the first entry raises cboCategory_SelectedIndexChanged, which fills the
            // item list.
            cboCategory.SelectedIndex = 0;
        }

        private void FillItems()
        {
            lstItems.Items.Clear();
            foreach (LibraryItem item in LibraryManager.GetItemsByCategory((string)cboCategory.SelectedItem))
            {
                // The list holds the LibraryItem objects and shows their Name, so the selection
                // gives the item back.
                lstItems.Items.Add(item);
            }
        }

        private void cboCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillItems();
        }

        private void lstItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            LibraryItem item = lstItems.SelectedItem as LibraryItem;
            // When the selection is cleared, the fields keep the values of the last item.
            if (item != null)
            {
                txtName.Text = item.Name;
                txtAuthor.Text = item.Author;
                txtCategory.Text = item.Category;
                txtLink.Text = item.Link;
                txtDescription.Text = item.Description;
                txtInstructions.Text = item.Instructions;
                txtNBT.Text = item.NBTString;
            }
        }

        private void btnFromEditor_Click(object sender, EventArgs e)
        {
            TagNode tag = selectedNbt();
            if (tag != null)
            {
                // The serialized bytes become hex digits with the dashes removed, so the bytes 0A
                // 00 give "0A00", the form that btnUse parses back.
                txtNBT.Text = BitConverter.ToString(NbtClipboardData.SerializeNode(tag)).Replace("-", "");
            }
        }

        private void btnUse_Click(object sender, EventArgs e)
        {
            TagNode tag;
            try
            {
                // Any failure of the hex conversion or the parsing is reported, and the editor is
                // left untouched.
                tag = NbtClipboardData.DeserializeNode(Utils.ConvertHexStringToByteArray(txtNBT.Text));
            }
            catch (Exception)
            {
                MessageBox.Show(this, "The NBT text is not a valid tag.", Text);
                return;
            }
            useNbt(txtName.Text.Trim(), tag);
        }

        /// <summary>
        /// Writes the item to the library folder; an item of the same name, ignoring case, is
        /// replaced in its own file.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // A blank name saves nothing.
            string name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                return;
            }
            LibraryItem item = new LibraryItem();
            item.Name = name;
            item.Author = txtAuthor.Text;
            item.Category = txtCategory.Text.Trim();
            item.Link = txtLink.Text;
            item.Description = txtDescription.Text;
            item.Instructions = txtInstructions.Text;
            item.NBTString = txtNBT.Text;
            // Searched over all categories, so a name matches an item of any category.
            LibraryItem old = LibraryManager.GetItemsByCategory(AllCategories).Find(p => p.Name.ToLower() == name.ToLower());
            // Each invalid file name character splits the name, and the pieces are joined with
            // "_": "a/b" becomes "a_b.item".
            item.Path = old != null ? old.Path : Utils.GetLibraryFolder() + String.Join("_", name.Split(Path.GetInvalidFileNameChars())) + ".item";
            // The file is written before LibraryManager is updated.
            File.WriteAllText(item.Path, DataConversion.Serialize(item));
            LibraryManager.AddOrReplaceItem(item);
            FillItems();
            lstItems.SelectedItem = item;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            LibraryItem item = lstItems.SelectedItem as LibraryItem;
            if (item != null)
            {
                // The item is removed by name from LibraryManager, then its file is deleted.
                LibraryManager.RemoveItem(item.Name);
                File.Delete(item.Path);
                FillItems();
            }
        }

        private void btnCloud_Click(object sender, EventArgs e)
        {
            // Only the fields are filled; nothing is written until Save.
            using (LibraryItemCloud cloud = new LibraryItemCloud())
            {
                if (cloud.ShowDialog(this) == DialogResult.OK)
                {
                    NBTLibraryItem item = cloud.LibraryItem;
                    txtName.Text = item.Name;
                    txtAuthor.Text = item.Author;
                    txtCategory.Text = item.Category;
                    txtLink.Text = item.Link;
                    txtDescription.Text = item.Description;
                    txtInstructions.Text = item.Instruction;
                    txtNBT.Text = item.NBTString;
                }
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

        /// <summary>
        /// Anchors let the item list and the NBT box grow with the form, while the buttons stay on
        /// the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            lblCategory = new Label();
            cboCategory = new ComboBox();
            lstItems = new ListBox();
            lblName = new Label();
            txtName = new TextBox();
            lblAuthor = new Label();
            txtAuthor = new TextBox();
            lblItemCategory = new Label();
            txtCategory = new TextBox();
            lblLink = new Label();
            txtLink = new TextBox();
            lblDescription = new Label();
            txtDescription = new TextBox();
            lblInstructions = new Label();
            txtInstructions = new TextBox();
            lblNBT = new Label();
            txtNBT = new TextBox();
            btnCloud = new Button();
            btnFromEditor = new Button();
            btnUse = new Button();
            btnDelete = new Button();
            btnSave = new Button();
            SuspendLayout();
            // lblCategory
            lblCategory.AutoSize = true;
            lblCategory.Location = new Point(12, 12);
            lblCategory.Name = "lblCategory";
            lblCategory.Size = new Size(52, 13);
            lblCategory.TabIndex = 0;
            lblCategory.Text = "Category:";
            // cboCategory
            cboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCategory.FormattingEnabled = true;
            cboCategory.Location = new Point(12, 30);
            cboCategory.Name = "cboCategory";
            cboCategory.Size = new Size(190, 21);
            cboCategory.TabIndex = 1;
            cboCategory.SelectedIndexChanged += new EventHandler(cboCategory_SelectedIndexChanged);
            // lstItems
            lstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            lstItems.DisplayMember = "Name";
            lstItems.FormattingEnabled = true;
            lstItems.Location = new Point(12, 58);
            lstItems.Name = "lstItems";
            lstItems.Size = new Size(190, 329);
            lstItems.TabIndex = 2;
            lstItems.SelectedIndexChanged += new EventHandler(lstItems_SelectedIndexChanged);
            // lblName
            lblName.AutoSize = true;
            lblName.Location = new Point(215, 15);
            lblName.Name = "lblName";
            lblName.Size = new Size(38, 13);
            lblName.TabIndex = 3;
            lblName.Text = "Name:";
            // txtName
            txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtName.Location = new Point(295, 12);
            txtName.Name = "txtName";
            txtName.Size = new Size(333, 20);
            txtName.TabIndex = 4;
            // lblAuthor
            lblAuthor.AutoSize = true;
            lblAuthor.Location = new Point(215, 41);
            lblAuthor.Name = "lblAuthor";
            lblAuthor.Size = new Size(41, 13);
            lblAuthor.TabIndex = 5;
            lblAuthor.Text = "Author:";
            // txtAuthor
            txtAuthor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtAuthor.Location = new Point(295, 38);
            txtAuthor.Name = "txtAuthor";
            txtAuthor.Size = new Size(333, 20);
            txtAuthor.TabIndex = 6;
            // lblItemCategory
            lblItemCategory.AutoSize = true;
            lblItemCategory.Location = new Point(215, 67);
            lblItemCategory.Name = "lblItemCategory";
            lblItemCategory.Size = new Size(52, 13);
            lblItemCategory.TabIndex = 7;
            lblItemCategory.Text = "Category:";
            // txtCategory
            txtCategory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtCategory.Location = new Point(295, 64);
            txtCategory.Name = "txtCategory";
            txtCategory.Size = new Size(333, 20);
            txtCategory.TabIndex = 8;
            // lblLink
            lblLink.AutoSize = true;
            lblLink.Location = new Point(215, 93);
            lblLink.Name = "lblLink";
            lblLink.Size = new Size(30, 13);
            lblLink.TabIndex = 9;
            lblLink.Text = "Link:";
            // txtLink
            txtLink.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtLink.Location = new Point(295, 90);
            txtLink.Name = "txtLink";
            txtLink.Size = new Size(333, 20);
            txtLink.TabIndex = 10;
            // lblDescription
            lblDescription.AutoSize = true;
            lblDescription.Location = new Point(215, 119);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(63, 13);
            lblDescription.TabIndex = 11;
            lblDescription.Text = "Description:";
            // txtDescription
            txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDescription.Location = new Point(295, 116);
            txtDescription.Multiline = true;
            txtDescription.Name = "txtDescription";
            txtDescription.Size = new Size(333, 50);
            txtDescription.TabIndex = 12;
            // lblInstructions
            lblInstructions.AutoSize = true;
            lblInstructions.Location = new Point(215, 175);
            lblInstructions.Name = "lblInstructions";
            lblInstructions.Size = new Size(64, 13);
            lblInstructions.TabIndex = 13;
            lblInstructions.Text = "Instructions:";
            // txtInstructions
            txtInstructions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtInstructions.Location = new Point(295, 172);
            txtInstructions.Multiline = true;
            txtInstructions.Name = "txtInstructions";
            txtInstructions.Size = new Size(333, 50);
            txtInstructions.TabIndex = 14;
            // lblNBT
            lblNBT.AutoSize = true;
            lblNBT.Location = new Point(215, 231);
            lblNBT.Name = "lblNBT";
            lblNBT.Size = new Size(32, 13);
            lblNBT.TabIndex = 15;
            lblNBT.Text = "NBT:";
            // txtNBT
            txtNBT.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtNBT.Location = new Point(295, 228);
            txtNBT.Multiline = true;
            txtNBT.Name = "txtNBT";
            txtNBT.ScrollBars = ScrollBars.Vertical;
            txtNBT.Size = new Size(333, 159);
            txtNBT.TabIndex = 16;
            // btnCloud
            btnCloud.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCloud.Location = new Point(12, 400);
            btnCloud.Name = "btnCloud";
            btnCloud.Size = new Size(75, 23);
            btnCloud.TabIndex = 17;
            btnCloud.Text = "Cloud...";
            btnCloud.UseVisualStyleBackColor = true;
            btnCloud.Click += new EventHandler(btnCloud_Click);
            // btnFromEditor
            btnFromEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnFromEditor.Location = new Point(295, 400);
            btnFromEditor.Name = "btnFromEditor";
            btnFromEditor.Size = new Size(80, 23);
            btnFromEditor.TabIndex = 18;
            btnFromEditor.Text = "From Editor";
            btnFromEditor.UseVisualStyleBackColor = true;
            btnFromEditor.Click += new EventHandler(btnFromEditor_Click);
            // btnUse
            btnUse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnUse.Location = new Point(381, 400);
            btnUse.Name = "btnUse";
            btnUse.Size = new Size(80, 23);
            btnUse.TabIndex = 19;
            btnUse.Text = "Use in Editor";
            btnUse.UseVisualStyleBackColor = true;
            btnUse.Click += new EventHandler(btnUse_Click);
            // btnDelete
            btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnDelete.Location = new Point(472, 400);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(75, 23);
            btnDelete.TabIndex = 20;
            btnDelete.Text = "Delete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(btnDelete_Click);
            // btnSave
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.Location = new Point(553, 400);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 23);
            btnSave.TabIndex = 21;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += new EventHandler(btnSave_Click);
            // Library
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 435);
            Controls.Add(lblCategory);
            Controls.Add(cboCategory);
            Controls.Add(lstItems);
            Controls.Add(lblName);
            Controls.Add(txtName);
            Controls.Add(lblAuthor);
            Controls.Add(txtAuthor);
            Controls.Add(lblItemCategory);
            Controls.Add(txtCategory);
            Controls.Add(lblLink);
            Controls.Add(txtLink);
            Controls.Add(lblDescription);
            Controls.Add(txtDescription);
            Controls.Add(lblInstructions);
            Controls.Add(txtInstructions);
            Controls.Add(lblNBT);
            Controls.Add(txtNBT);
            Controls.Add(btnCloud);
            Controls.Add(btnFromEditor);
            Controls.Add(btnUse);
            Controls.Add(btnDelete);
            Controls.Add(btnSave);
            Name = "Library";
            StartPosition = FormStartPosition.CenterParent;
            Text = "NBT Library";
            Load += new EventHandler(Library_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
