namespace MCCToolChest.controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using MCCToolChest.events;
    using MCCToolChest.model.SearchReplace;
    using MCCToolChest.model;

    public partial class ReplaceEntry : UserControl
    {
        #region Constructors

        /// <summary>
        /// One row of the replace list. The callback is how the row reports itself as active to the
        /// list that owns it, and it must not be null, because every Enter on a child calls it.
        /// </summary>
        public ReplaceEntry(ReplaceEntryActive replaceEntryActive)
        {
            InitializeComponent();
            _ReplaceEntryActive = replaceEntryActive;
            // The data source has to be bound here, before the overload below sets SelectedValue.
            // Otherwise the value has no item to match and the node type stays unselected.
            initializeControls();
        }

        public ReplaceEntry(ReplaceEntryActive replaceEntryActive, ReplaceValue replaceValue)
            : this(replaceEntryActive)
        {
            replaceNodeSelector.Text = replaceValue.NodeSelector;
            replaceNode.SelectedValue = replaceValue.NodeType;
            this.replaceValue.Text = replaceValue.Value;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initializes the Replace Node control with the replacable node types.
        /// </summary>
        private void initializeControls()
        {
            replaceNode.ValueMember = Constants.ComboBoxValue;
            replaceNode.DisplayMember = Constants.ComboBoxDisplay;
            replaceNode.DataSource = new BindingSource(Constants.replaceNodeTypeValues, null);
        }

        private void runResize(object sender, EventArgs e)
        {
            int newWidth = this.Width;
            // The two text boxes split whatever the combo box and gaps leave over. At the designer
            // width of 542 with a 90 wide combo box this gives (542 - 110) / 2 = 216 each.
            newWidth = (newWidth - (replaceNode.Width + 20)) / 2;

            replaceNodeSelector.Width = newWidth;
            // The 5 pixel gaps on each side of the combo box come out of the 20 already subtracted
            // above.
            replaceNode.Left = replaceNodeSelector.Left + replaceNodeSelector.Width + 5;
            replaceValue.Width = newWidth;
            replaceValue.Left = replaceNode.Left + replaceNode.Width + 5;
        }

        #endregion Methods

        #region Public Methods

        /// <summary>
        /// Returns the ReplaceValue object represented by this control.
        /// </summary>
        /// <returns>The current ReplaceValue object.</returns>
        public ReplaceValue GetReplacement()
        {
            // The node type is null when nothing is selected or the selected value is not a
            // string.
            return new ReplaceValue(replaceNodeSelector.Text, replaceNode.SelectedValue as string, replaceValue.Text);
        }
        
        public void SetActive(bool active) 
        {
            if (active)
            {
                this.BackColor = Color.LightBlue;
            }
            else
            {
                this.BackColor = SystemColors.Control;
            }
        }

        #endregion Public Methods

        #region Events

        /// <summary>
        /// Sends this control to the main control.
        /// </summary>
        /// <param name="sender">Object whose Enter event triggered this method.</param>
        /// <param name="e">Arguments to the Enter event.</param>
        private void event_Active(object sender, EventArgs e)
        {
            // Raised whenever any child box gains focus, so clicking into a row makes it the
            // active one.
            _ReplaceEntryActive(this);
        }

        /// <summary>
        /// Sends this control to the main control.
        /// </summary>
        internal void RaiseActivated()
        {
            _ReplaceEntryActive(this);
        }

        #endregion Events
    }
}
