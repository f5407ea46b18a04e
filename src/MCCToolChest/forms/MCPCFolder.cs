/*
 * Shows the world list control as a modal chooser and turns its events into a dialog result plus a
 * selection kind. The constructor sets up and fills the list. Each list event then records what
 * was chosen and closes the form. After that the caller reads PCWorldFolder and
 * GetSelectionResult.
 */
using System;
using System.Windows.Forms;

using MCCToolChest.model;
using MCCToolChest.Events;
using MCCToolChest.Controls;
using MCCToolChest.Properties;

namespace MCCToolChest.Forms
{
    public partial class MCPCFolder : Form
    {
        /// <summary>
        /// Starts as an empty string and changes only on a world selection or when the caller sets
        /// PCWorldFolder; a folder click leaves it as it was.
        /// </summary>
        private string _worldFolder;
        /// <summary>
        /// Stays unset until a world or folder is chosen, so after a cancel it holds its default
        /// enum value or whatever the caller last set.
        /// </summary>
        private SelectionResult _selectionResult;

        public MCPCFolder(PCSelectDisplayType displayType)
        {
            InitializeComponent();
            _worldFolder = "";

            // The display type is set before LoadWorldList, so the load runs with that mode
            // already in place.
            this.cwPCWorlds.SetDisplayType(displayType);
            this.cwPCWorlds.LoadWorldList();
        }

        public string PCWorldFolder
        {
            get { return _worldFolder; }
            set { _worldFolder = value; }
        }

        internal SelectionResult GetSelectionResult()
        {
            return _selectionResult;
        }

        internal void SetSelectionResult(SelectionResult value)
        {
            _selectionResult = value;
        }

        private void cwPCWorlds_WorldSelected(object sender, EventArgs e)
        {
            this.PCWorldFolder = (e as PCWorldEventArgs).Folder;
            _selectionResult = SelectionResult.MinecraftGame;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cwPCWorlds_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cwPCWorlds_FolderClick(object sender, EventArgs e)
        {
            // Unlike a world selection, this path sets no folder; it only marks the choice as the
            // legacy kind.
            _selectionResult = SelectionResult.MinecraftBRD;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void MCPCFolder_Load(object sender, EventArgs e)
        {
            this.Icon = global::MCCToolChest.Properties.Resources.MCC_Toolchest;
        }

        protected override void  Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
