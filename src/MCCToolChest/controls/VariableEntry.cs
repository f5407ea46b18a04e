namespace MCCToolChest.controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using MCCToolChest.events;
    using MCCToolChest.model.SearchReplace;
    using MCCToolChest.model;

    public partial class VariableEntry : UserControl
    {
        #region Constructors

        /// <summary>
        /// Constructor initializes the component and the variable data types.
        /// </summary>
        public VariableEntry(VariableEntryActive variableEntryActive)
        {
            InitializeComponent();
            _VariableEntryActive = variableEntryActive;
            initializeControls();
        }

        /// <summary>
        /// The data sources are bound by the chained constructor first, so SelectedValue below can
        /// match items. The list type is set only when one was given, which keeps the combo box
        /// default otherwise.
        /// </summary>
        public VariableEntry(VariableEntryActive variableEntryActive, SearchReplaceVariable variableValue) : this(variableEntryActive)
        {
            variableName.Text = variableValue.Name;
            variableDataType.SelectedValue = variableValue.DataType;
            if (variableValue.ListType != null)
            {
                variableListType.SelectedValue = variableValue.ListType;
            }
            // Setting the data type earlier may fire SelectedIndexChanged, which resizes the row
            // and can switch the value box to multiline before its text is assigned.
            this.variableValue.Text = variableValue.Value;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initializes the Variable Data Type controls with the possible variable types.
        /// </summary>
        private void initializeControls()
        {
            variableDataType.ValueMember = Constants.ComboBoxValue;
            variableDataType.DisplayMember = Constants.ComboBoxDisplay;
            variableDataType.DataSource = new BindingSource(Constants.variableDataTypes, null);

            variableListType.ValueMember = Constants.ComboBoxValue;
            variableListType.DisplayMember = Constants.ComboBoxDisplay;
            variableListType.DataSource = new BindingSource(Constants.variableListTypes, null);
        }

        private void runResize(object sender, EventArgs e)
        {
            // The name box width is fixed at 160, unlike ReplaceEntry, which splits the width.
            variableName.Width = 160;
            variableDataType.Left = variableName.Left + variableName.Width + 5;
            variableListType.Left = variableDataType.Left + variableDataType.Width + 5;

            var dataType = variableDataType.SelectedValue as string;

            // By default the value box follows the data type combo box. For "List" it moves past
            // the list type combo box and loses that combo box's width plus its 5 pixel gap.
            int alignment = variableDataType.Left + variableDataType.Width + 5;
            // For example, at a width of 542 this is 542 - (160 + 75 + 20) = 287 for a non-list
            // type, and 287 - 65 = 222 for "List".
            int pleftOver = this.Width - (variableName.Width + variableDataType.Width + 20);
            if ("List" == dataType)
            {
                alignment = variableListType.Left + variableListType.Width + 5;
                pleftOver = pleftOver - (variableListType.Width + 5);
            }

            variableValue.Width = pleftOver;
            variableValue.Left = alignment;
        }

        #endregion Methods

        #region Public Methods

        /// <summary>
        /// Returns the SearchReplaceVariable object this control represents.
        /// </summary>
        /// <returns>A completed SearchReplaceVariable object.</returns>
        public SearchReplaceVariable GetVariable()
        {
            // The list type is read even when it is hidden, so a non-list variable still carries
            // whatever the list combo box shows.
            return new SearchReplaceVariable(variableName.Text, variableValue.Text, variableDataType.SelectedValue as string, variableListType.SelectedValue as string);
        }

        /// <summary>
        /// Flags this control as active and sets the BackColor to LightBlue.
        /// </summary>
        /// <param name="active">True to set the background to LightBlue and False to set the background to the default for this control.</param>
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
            _VariableEntryActive(this);
        }

        /// <summary>
        /// Sends this control to the main control.
        /// </summary>
        internal void RaiseActivated()
        {
            _VariableEntryActive(this);
        }

        /// <summary>
        /// Updates the display of the data value control when the selected index changes.
        /// </summary>
        /// <param name="sender">variableDataType combobox.</param>
        /// <param name="e">Arguments to the variableDataType's SelectedIndexChanged event.</param>
        private void event_selectedChanged(object sender, EventArgs e)
        {
            // This resizes first so the value box is positioned for the new type, then sets the
            // height and visibility.
            this.runResize(sender, e);
            this.updateControlState();
        }

        /// <summary>
        /// Updates the height of the user control
        /// </summary>
        private void updateControlState()
        {
            var dataType = variableDataType.SelectedValue as string;

            // The "List" literal here and in runResize must match the value in
            // Constants.variableDataTypes.
            variableListType.Visible = dataType == "List";

            if (dataType == Constants.DATATYPE_STRING ||
                dataType == Constants.DATATYPE_XML ||
                dataType == Constants.DATATYPE_JSON ||
                dataType == Constants.DATATYPE_PYTHON ||
                dataType == "List")
            {
                variableValue.Multiline = true;
                variableValue.ScrollBars = ScrollBars.Vertical;
                // Text-like and list types get a 92 high row with a multiline box. All other types
                // fall back to the 26 high single line row. The list containing these rows has to
                // re-layout when the height changes.
                this.Height = 92;
                variableValue.Height = 86;               
            }
            else
            {
                this.Height = 26;
                variableValue.Height = 20;
                variableValue.ScrollBars = ScrollBars.None;
                variableValue.Multiline = false;
            }
        }

        #endregion Events
    }
}
