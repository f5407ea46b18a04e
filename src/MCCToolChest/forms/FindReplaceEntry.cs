/*
 * Edits one search and replace group in memory and runs it on a BackgroundWorker, which rewrites
 * the region files of the chosen dimension. The criteria list and the editing controls share one
 * set of controls. The criteria shown is tracked in shownCriteria, and StoreCriteria copies the
 * controls back into it before another criteria is shown or the group is built. Variables are the
 * entries in the flow panel, and the group's variable list is rebuilt from them on every run.
 * Progress and completion come back on the UI thread, where the results are gathered into one
 * result dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.model.SearchReplace;
using MCCToolChest.utils;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Edits a search and replace group (its criteria, each with the conditions a node must meet
    /// and the values written into it, and the variables the formulas see) and runs it over every
    /// region of a dimension of the working world; the region files are rewritten in place.
    /// </summary>
    public partial class FindReplaceEntry : Form
    {
        /// <summary>
        /// Passed through FileUtils.CheckFolderSep before it reaches the worker.
        /// </summary>
        private string workingFolder;
        /// <summary>
        /// One worker for the life of the form, reused by every run.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// The only group this form edits; it starts with one empty criteria and is returned by
        /// BuildGroup itself, not copied.
        /// </summary>
        private SearchReplaceGroup group;

        /// <summary>
        /// The criteria whose settings the controls show.
        /// </summary>
        private SearchReplaceCriteria shownCriteria;

        /// <summary>
        /// The entry last activated, the one the remove button takes out; null when no entry is
        /// active.
        /// </summary>
        private VariableEntry activeVariable;

        /// <summary>
        /// Set once a run has rewritten the region files.
        /// </summary>
        public bool DataChanged { get; private set; }

        /// <summary>
        /// InitializeComponent must run first, because the combo boxes are bound right after it,
        /// and ShowCriteriaList runs last, once the group holds the criteria it selects.
        /// </summary>
        public FindReplaceEntry(string workingFolder)
        {
            this.workingFolder = workingFolder;
            InitializeComponent();
            // The dimension box shows each name of Constants.dimensionNames and gives its key as
            // SelectedValue; OnRunClick passes that key to the worker.
            cboDimension.ValueMember = "Key";
            cboDimension.DisplayMember = "Value";
            cboDimension.DataSource = new BindingSource(Constants.dimensionNames, null);
            cboMatchType.DataSource = Enum.GetValues(typeof(ConditionMatchType));
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(OnDoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorkCompleted);
            group = new SearchReplaceGroup();
            group.Items.Add(new SearchReplaceCriteria());
            ShowCriteriaList(0);
        }

        #region Criteria

        /// <summary>
        /// Setting SelectedIndex raises OnCriteriaSelected, which first stores the controls into
        /// the criteria shown before and then loads the criteria at selected.
        /// </summary>
        private void ShowCriteriaList(int selected)
        {
            lstCriteria.Items.Clear();
            for (int i = 0; i < group.Items.Count; i++)
            {
                lstCriteria.Items.Add("Criteria " + (i + 1));
            }
            lstCriteria.SelectedIndex = selected;
        }

        private void OnCriteriaSelected(object sender, EventArgs e)
        {
            StoreCriteria();
            // An index of -1 leaves shownCriteria null, so the next StoreCriteria writes nowhere.
            shownCriteria = lstCriteria.SelectedIndex < 0 ? null : group.Items[lstCriteria.SelectedIndex];
            if (shownCriteria != null)
            {
                txtNodeSelector.Text = shownCriteria.NodeSelector;
                cboMatchType.SelectedItem = shownCriteria.MatchType;
                chkActive.Checked = shownCriteria.Active;
                metaTagList.SetConditions(shownCriteria.Conditions);
                replaceList.SetReplacements(shownCriteria.Values);
            }
        }

        /// <summary>
        /// Takes what the controls show back into the criteria they were filled from.
        /// </summary>
        private void StoreCriteria()
        {
            if (shownCriteria != null)
            {
                shownCriteria.NodeSelector = txtNodeSelector.Text.Trim();
                shownCriteria.MatchType = (ConditionMatchType)cboMatchType.SelectedItem;
                shownCriteria.Active = chkActive.Checked;
                shownCriteria.Conditions = metaTagList.GetConditions();
                shownCriteria.Values = replaceList.GetReplacements();
            }
        }

        /// <summary>
        /// The new criteria is selected at once, and the change of selection stores the edits of
        /// the criteria shown before.
        /// </summary>
        private void OnAddCriteriaClick(object sender, EventArgs e)
        {
            group.Items.Add(new SearchReplaceCriteria());
            ShowCriteriaList(group.Items.Count - 1);
        }

        /// <summary>
        /// The last criteria stays, so the controls always edit one.
        /// </summary>
        private void OnRemoveCriteriaClick(object sender, EventArgs e)
        {
            if (group.Items.Count > 1)
            {
                // Worked example: with three criteria and the third one shown, index is 2, two
                // remain, and Math.Min(2, 1) selects the second.
                int index = lstCriteria.SelectedIndex;
                group.Items.Remove(shownCriteria);
                // Cleared so that StoreCriteria, on the next selection, does not copy the controls
                // into the criteria just removed.
                shownCriteria = null;
                ShowCriteriaList(Math.Min(index, group.Items.Count - 1));
            }
        }

        #endregion

        #region Variables

        private void OnAddVariableClick(object sender, EventArgs e)
        {
            // Each entry is built with OnVariableActivated as its callback, and its width follows
            // the panel's width.
            VariableEntry entry = new VariableEntry(new VariableEntryActive(OnVariableActivated));
            entry.Width = flVariables.Width - 30;
            flVariables.Controls.Add(entry);
            entry.RaiseActivated();
        }

        private void OnRemoveVariableClick(object sender, EventArgs e)
        {
            if (activeVariable != null)
            {
                // Only the active entry is removed; afterwards no entry is active until another
                // one is activated.
                flVariables.Controls.Remove(activeVariable);
                activeVariable = null;
            }
        }

        /// <summary>
        /// Keeps at most one entry active: the previous one is switched off before the new one is
        /// switched on.
        /// </summary>
        private void OnVariableActivated(VariableEntry entry)
        {
            if (activeVariable != null)
            {
                activeVariable.SetActive(false);
            }
            activeVariable = entry;
            activeVariable.SetActive(true);
        }

        #endregion

        #region Run

        /// <summary>
        /// The group as the controls show it, ready to run.
        /// </summary>
        internal SearchReplaceGroup BuildGroup()
        {
            // Stores first, so edits still in the controls of the criteria shown reach the group.
            StoreCriteria();
            // A new list each time, so entries removed from the panel leave no variables behind;
            // the order is the panel's order.
            group.Variables = new List<SearchReplaceVariable>();
            foreach (VariableEntry entry in flVariables.Controls)
            {
                group.Variables.Add(entry.GetVariable());
            }
            return group;
        }

        private void OnRunClick(object sender, EventArgs e)
        {
            // A click during a run does nothing; the button also stays disabled until
            // OnWorkCompleted.
            if (!worker.IsBusy)
            {
                BuildGroup();
                cmdRun.Enabled = false;
                worker.RunWorkerAsync((string)cboDimension.SelectedValue);
            }
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and reads the group that the controls fill; its return value
            // is the dictionary that OnWorkCompleted casts.
            e.Result = new SearchReplaceWorker(worker).DoSearchReplace((string)e.Argument, group, FileUtils.CheckFolderSep(workingFolder));
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A UserState that is not a string clears the status text.
            lbStatus.Text = e.UserState as string;
            // Clamped because ProgressBar.Value throws above its Maximum, which stays at the
            // default of 100 here.
            progressBar.Value = Math.Min(e.ProgressPercentage, 100);
        }

        private void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            cmdRun.Enabled = true;
            progressBar.Value = 0;
            // On failure DataChanged keeps its value and only the message is shown.
            if (e.Error != null)
            {
                lbStatus.Text = e.Error.Message;
                return;
            }
            DataChanged = true;
            lbStatus.Text = "";
            SearchReplaceResult found = new SearchReplaceResult();
            // The lists of all regions are merged into one result keyed by region name and shown
            // under the group's name.
            foreach (KeyValuePair<string, List<SearchReplaceResult>> region in (Dictionary<string, List<SearchReplaceResult>>)e.Result)
            {
                found.Add(region.Key, region.Value);
            }
            new FindReplaceResult(new Dictionary<string, SearchReplaceResult> { { group.Name, found } }).ShowDialog(this);
        }

        #endregion

        private void OnLoad(object sender, EventArgs e)
        {
            Icon = MCCToolChest.Properties.Resources.MCCTLogo;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // The region files are being rewritten; closing waits for the run to end.
            e.Cancel = worker.IsBusy;
        }
    }
}
