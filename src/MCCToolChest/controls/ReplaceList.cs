namespace MCCToolChest.controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using MCCToolChest.events;
    using MCCToolChest.model.SearchReplace;

    public partial class ReplaceList : UserControl
    {
        #region Fields

        /// <summary>
        /// The row highlighted as active. The remove button acts on it. It can still point at a row
        /// already removed from the panel.
        /// </summary>
        private ReplaceEntry activeReplaceEntry;

        #endregion Fields

        #region Constructors

        public ReplaceList()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Appends a new replacement entry to the list of replacements.
        /// If a ReplaceValue is not passed in, a new entry is constructed and appended to the list.
        /// If a ReplaceValue is passed in, a new entry is constructed using the ReplaceValue values.
        /// </summary>
        /// <param name="replacement">A ReplaceValue object with a replacement value.</param>
        public void AddReplacement(ReplaceValue replacement = null)
        {
            ReplaceEntry replaceEntry;
            if (replacement != null)
            {
                replaceEntry = new ReplaceEntry(this.event_replaceEntryActive, replacement);
            }
            else
            {
                replaceEntry = new ReplaceEntry(this.event_replaceEntryActive);
            } 
            // The width must be set before the row is added. The panel's resize event only resizes
            // rows that are already in it.
            replaceEntry.Width = currentEntryWidth();
            this.replacementsPanel.Controls.Add(replaceEntry);

            // This one makes it show up.
            typeof(Control).GetMethod("OnSizeChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.replacementsPanel, new object[] { EventArgs.Empty });

            // This one ensures the newly added row is visibile in the scroll panel.
            replaceEntry.RaiseActivated(); 
        }

        /// <summary>
        /// Resizes the replace entries.
        /// </summary>
        private void ResizeReplaceEntries()
        {
            var width = currentEntryWidth();

            foreach(var control in this.replacementsPanel.Controls)
            {
                // This assumes every child of the panel is a UserControl. Any other control makes
                // entry null and throws on the next line.
                var entry = control as UserControl;

                entry.Width = width;
            }

            // Both header columns share the header width left after a 90 pixel reserve. For
            // example, at 418 wide each is (418 - 90) / 2 = 164.
            var headerWidth = (this.headerContainer.Width - 90) / 2;
            this.nodeSelectorHeader.Width = headerWidth;

            // The value header is fixed at 95 and sits right after the node header, so it lines up
            // over the row's node type box rather than over the value text box.
            this.valueHeader.Width = 95;
            this.valueHeader.Left = this.nodeSelectorHeader.Width;

            this.typeHeader.Width = headerWidth;
            this.typeHeader.Left = this.valueHeader.Width + this.valueHeader.Left;
        }

        private int currentEntryWidth()
        {
            // Find out if we have a scroll bar...
            if (this.replacementsPanel.VerticalScroll.Visible)
            {
                // When the vertical scroll bar is visible, 30 pixels are left for it and the
                // border. Otherwise only 10 are left, which keeps rows from causing horizontal
                // scrolling.
                return this.replacementsPanel.Width - 30;
            }
            else
            {
                return this.replacementsPanel.Width - 10;
            }
        }

        #endregion Methods

        #region Public Methods

        /// <summary>
        /// Returns a list of the replacement entries as ReplaceValue objects.
        /// </summary>
        /// <returns>A list of ReplaceValue Objects.</returns>
        public List<ReplaceValue> GetReplacements()
        {
            List<ReplaceValue> retVal = new List<ReplaceValue>();
            foreach (UserControl control in this.replacementsPanel.Controls)
            {
                ReplaceEntry variable = control as ReplaceEntry;
                // This throws if any child is not a ReplaceEntry. The list comes back in panel
                // order, which is the order rows were added.
                retVal.Add(variable.GetReplacement());
            }

            return retVal;
        }

        #endregion Public Methods

        #region Events

        /// <summary>
        /// Create a new replacement entry when the add button is clicked.
        /// </summary>
        /// <param name="sender">Add button</param>
        /// <param name="e">Arguments to the add button's click event.</param>
        private void clickHandler_add_button(object sender, EventArgs e)
        {
            AddReplacement();
        }

        /// <summary>
        /// Event handler that tagins the currently selected control and makes it accessible to the other methods in this control.
        /// </summary>
        /// <param name="replaceEntry"></param>
        private void event_replaceEntryActive(ReplaceEntry replaceEntry)
        {
            // Only one row is highlighted at a time, so the previous row is cleared before the new
            // one is stored.
            if (activeReplaceEntry != null)
            {
                activeReplaceEntry.SetActive(false);
            }
            activeReplaceEntry = replaceEntry;
            activeReplaceEntry.SetActive(true);
        }

        /// <summary>
        /// Remove the currently selected Replace Entry from the list.
        /// </summary>
        /// <param name="sender">Remove Button.</param>
        /// <param name="e">Arguments to the Remove Button's click event.</param>
        private void event_remove_replacement(object sender, EventArgs e)
        {
            if (activeReplaceEntry != null)
            {
                this.replacementsPanel.Controls.Remove(activeReplaceEntry);
            }

            // After a removal, the last remaining row becomes active, so pressing remove again
            // keeps working. If the panel is empty, activeReplaceEntry keeps its old value.
            if (this.replacementsPanel.Controls.Count > 0)
            {
                ((ReplaceEntry)this.replacementsPanel.Controls[this.replacementsPanel.Controls.Count - 1]).RaiseActivated();
            }
        }

        /// <summary>
        /// Updates the width of all the entries so that they appear to have resized with the panel.
        /// </summary>
        /// <param name="sender">the replacementsPanel</param>
        /// <param name="e">Arguments to the replacementsPanel's Resize event. </param>
        private void event_Resize(object sender, EventArgs e)
        {
            this.ResizeReplaceEntries();
        }

        #endregion Events

        #region Modal Interaction

        /// <summary>
        /// Updates this control to have the appropriate settings for the template.
        /// Perform all required actions to prepare this control from the current template.
        /// </summary>
        /// <param name="replacements">The list of ReplaceValue from the template being searched.</param>
        internal void SetReplacements(List<ReplaceValue> replacements)
        {
            // Cleared rows are not disposed, and activeReplaceEntry is not reset. A null list
            // throws in the foreach loop.
            this.replacementsPanel.Controls.Clear();
            foreach (ReplaceValue replaceValue in replacements)
            {
                this.AddReplacement(replaceValue);
            }
        }

        #endregion Modal Interaction
    }
}
