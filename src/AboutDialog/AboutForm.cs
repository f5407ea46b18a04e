using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using MCCToolChest.Properties;
using StringLookup;

namespace AboutDialog {
    internal class AboutForm : Form {
        private IContainer components;
        private PictureBox logoPictureBox;
        private Label Version1;
        private Label Version2;
        private Label Copyright;
        private Label infoLabel;
        private Button closeButton;
        private Label wikiLabel;
        private Label noteLabel;
        private LinkLabel wikiLink;
        private LinkLabel forumLink;
        private GroupBox Description;

        public AboutForm() {
            // Must run first: the labels and group box are null until InitializeComponent creates
            // them, and the lines below overwrite the texts it set.
            InitializeComponent();
            // GetAssemblyTitle is called three times here, and each call repeats the reflection
            // lookup.
            this.Text = string.Format(Resources.AboutDialog, GetAssemblyTitle());
            Version1.Text = GetAssemblyTitle();
            Version2.Text = string.Format(Resources.VersionLabel, GetVersionText());
            Copyright.Text = GetCopyright();
            Description.Text = string.Format(Resources.AboutTitle, GetAssemblyTitle());
        }

        /// <summary>
        /// Only the first title attribute is used, and an empty title counts as missing; the
        /// fallback strips folder and extension from the assembly's CodeBase, so a CodeBase ending
        /// in "/Tool.exe" yields "Tool".
        /// </summary>
        public string GetAssemblyTitle() {
            // Get title property by reflection,  or, if that's not defined,
            // return base properly our executing file name.
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0) {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                if (titleAttribute.Title != "") {
                    return titleAttribute.Title;
                }
            }
            return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }

        public string GetVersionText() {
            System.Version version = typeof(AboutForm).Assembly.GetName().Version;
            return version.Major + "." + version.Minor + "." + version.Build + "." + version.Revision;
        }

        /// <summary>
        /// Gets the application's description.
        /// </summary>
        /// <returns>
        /// The application description.
        /// </returns>
        public string GetDescription() {
            // Get description property by reflection, return empty string if not defined
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            // Only the first description attribute is read, because inherited attributes are
            // excluded and the lookup passes false.
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyDescriptionAttribute)attributes[0]).Description;
        }

        /// <summary>
        /// Gets the application's product name.
        /// </summary>
        /// <returns>
        /// The application product name.
        /// </returns>
        public string GetProduct() {
            // Get product name property by reflection, return empty string if not defined
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyProductAttribute)attributes[0]).Product;
        }

        /// <summary>
        /// Gets the application's copyright information.
        /// </summary>
        /// <returns>
        /// The application copyright information.
        /// </returns>
        public string GetCopyright() {
            // Get copyright property by reflection, return empty string if not defined
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }

        /// <summary>
        /// Gets the application's company name.
        /// </summary>
        /// <returns>
        /// The application company name.
        /// </returns>
        public string GetCompany() {
            // Get company property by reflection, return empty string if not defined
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length == 0) {
                return "";
            }
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }

        /// <summary>
        /// Hands the fixed address to the shell, which opens it in the default handler for that
        /// link type.
        /// </summary>
        private void wiki_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("https://xboxdevwiki.net/Mcpe-tool-chest");
        }

        private void forum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("https://xboxdevwiki.net/Forum:Xbox_360_Modders_Forums");
        }

        /// <summary>
        /// The icon is taken from the program's resources at Load time rather than in
        /// InitializeComponent.
        /// </summary>
        private void AboutBox_Load(object sender, System.EventArgs e) {
            Icon = Resources.fe7_icon;
        }

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then lets the base form
        /// free its own handles.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are configured and resumed at the end.
        /// closeButton is both AcceptButton and a Cancel-result button, so pressing Enter or
        /// clicking it closes the dialog with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            logoPictureBox = new PictureBox();
            Version1 = new Label();
            Version2 = new Label();
            Copyright = new Label();
            infoLabel = new Label();
            closeButton = new Button();
            wikiLabel = new Label();
            noteLabel = new Label();
            wikiLink = new LinkLabel();
            forumLink = new LinkLabel();
            Description = new GroupBox();
            ((ISupportInitialize)logoPictureBox).BeginInit();
            Description.SuspendLayout();
            this.SuspendLayout();

            logoPictureBox.Image = (Image)resources.GetObject(StringTable.Get(24150));
            logoPictureBox.Location = new Point(13, 12);
            logoPictureBox.Name = StringTable.Get(24194);
            logoPictureBox.Size = new Size(96, 96);
            logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            logoPictureBox.TabIndex = 12;
            logoPictureBox.TabStop = false;

            Version1.AutoSize = true;
            Version1.Font = new Font(StringTable.Get(9464), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Version1.Location = new Point(110, 10);
            Version1.Margin = new Padding(6, 0, 3, 0);
            Version1.MaximumSize = new Size(0, 100);
            Version1.Name = StringTable.Get(24226);
            Version1.Size = new Size(131, 24);
            Version1.TabIndex = 19;
            Version1.Text = StringTable.Get(24262);
            Version1.TextAlign = ContentAlignment.MiddleLeft;

            Version2.AutoSize = true;
            Version2.Location = new Point(114, 36);
            Version2.Margin = new Padding(6, 0, 3, 0);
            Version2.MaximumSize = new Size(0, 17);
            Version2.Name = StringTable.Get(24290);
            Version2.Size = new Size(42, 13);
            Version2.TabIndex = 0;
            Version2.Text = StringTable.Get(24318);
            Version2.TextAlign = ContentAlignment.MiddleLeft;

            Copyright.AutoSize = true;
            Copyright.Location = new Point(114, 54);
            Copyright.Margin = new Padding(6, 0, 3, 0);
            Copyright.MaximumSize = new Size(0, 17);
            Copyright.Name = StringTable.Get(24336);
            Copyright.Size = new Size(51, 13);
            Copyright.TabIndex = 21;
            Copyright.Text = StringTable.Get(24368);
            Copyright.TextAlign = ContentAlignment.MiddleLeft;

            infoLabel.AutoSize = true;
            infoLabel.Location = new Point(114, 91);
            infoLabel.Margin = new Padding(6, 0, 3, 0);
            infoLabel.MaximumSize = new Size(0, 17);
            infoLabel.Name = StringTable.Get(24390);
            infoLabel.Size = new Size(115, 13);
            infoLabel.TabIndex = 22;
            infoLabel.Text = StringTable.Get(24414);
            infoLabel.TextAlign = ContentAlignment.MiddleLeft;

            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Location = new Point(237, 209);
            closeButton.Name = StringTable.Get(24456);
            closeButton.Size = new Size(75, 23);
            closeButton.TabIndex = 24;
            closeButton.Text = StringTable.Get(24476);

            wikiLabel.AutoSize = true;
            wikiLabel.Location = new Point(10, 25);
            wikiLabel.Name = StringTable.Get(8190);
            wikiLabel.Size = new Size(146, 13);
            wikiLabel.TabIndex = 26;
            wikiLabel.Text = StringTable.Get(24486);

            noteLabel.AutoSize = true;
            noteLabel.Location = new Point(10, 48);
            noteLabel.Name = StringTable.Get(8484);
            noteLabel.Size = new Size(247, 13);
            noteLabel.TabIndex = 28;
            noteLabel.Text = StringTable.Get(24546);

            wikiLink.AutoSize = true;
            wikiLink.Location = new Point(158, 25);
            wikiLink.Name = StringTable.Get(24642);
            wikiLink.Size = new Size(131, 13);
            wikiLink.TabIndex = 29;
            wikiLink.TabStop = true;
            wikiLink.Text = StringTable.Get(24680);
            wikiLink.LinkClicked += new LinkLabelLinkClickedEventHandler(wiki_LinkClicked);

            forumLink.AutoSize = true;
            forumLink.Location = new Point(114, 72);
            forumLink.Name = StringTable.Get(24732);
            forumLink.Size = new Size(114, 13);
            forumLink.TabIndex = 32;
            forumLink.TabStop = true;
            forumLink.Text = StringTable.Get(24762);
            forumLink.LinkClicked += new LinkLabelLinkClickedEventHandler(forum_LinkClicked);

            Description.Controls.Add(wikiLabel);
            Description.Controls.Add(noteLabel);
            Description.Controls.Add(wikiLink);
            Description.FlatStyle = FlatStyle.Flat;
            Description.Location = new Point(13, 126);
            Description.Name = StringTable.Get(24808);
            Description.Size = new Size(298, 75);
            Description.TabIndex = 33;
            Description.TabStop = false;
            Description.Text = StringTable.Get(24840);

            AcceptButton = closeButton;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 239);
            this.Controls.Add(Description);
            this.Controls.Add(forumLink);
            this.Controls.Add(infoLabel);
            this.Controls.Add(Copyright);
            this.Controls.Add(Version2);
            this.Controls.Add(Version1);
            this.Controls.Add(logoPictureBox);
            this.Controls.Add(closeButton);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = StringTable.Get(24902);
            this.Padding = new Padding(9);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new System.EventHandler(AboutBox_Load);
            ((ISupportInitialize)logoPictureBox).EndInit();
            Description.ResumeLayout(false);
            Description.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
