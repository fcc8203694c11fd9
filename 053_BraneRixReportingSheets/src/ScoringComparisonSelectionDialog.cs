using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

namespace BraneRix.ReportingSheets
{
    // inside the namespace: BraneRix.CommonStrings (the namespace) would hide an alias given outside it
    using CommonStrings = BraneRix.CommonStrings.Strings;

    /// <summary>
    /// dialog to select a scoring to use in scoring comparison report
    /// </summary>
    public partial class ScoringComparisonSelectionDialog : Form
    {
        IWorkspace _workspace;

        /// <summary>
        /// ScoringComparisonSelectionDialog constructor
        /// </summary>
        /// <param name="workspace"></param>
        public ScoringComparisonSelectionDialog(IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            Text = CommonStrings.Comparison_DialogTitle;
            _subjectScoringLabel.Text = CommonStrings.Comparison_SelectSubjectScoring;
            _referenceScoringLabel.Text = CommonStrings.Comparison_SelectReferenceScoring;

            _okButton.Text = CommonStrings.OK;
            _cancelButton.Text = CommonStrings.Cancel;
        }

        private void ScoringComparisonSelectionDialog_Load(object sender, EventArgs e)
        {
            // Both combo boxes stay empty when there is no workspace or no recording, so OK stays
            // disabled and only Cancel can close the dialog.
            if (_workspace != null && _workspace.Recording != null)
            {
                PopulateScorings(_subjectScoringComboBox);
                PopulateScorings(_referenceScoringComboBox);
            }
        }

        /// <summary>
        /// Clears first so a second Load does not duplicate names; the list is the Scorings.Groups
        /// names in their enumeration order.
        /// </summary>
        private void PopulateScorings(ComboBox box)
        {
            box.Items.Clear();
            foreach (string str in _workspace.Recording.Scorings.Groups.Names)
            {
                box.Items.Add(str);
            }
        }

        /// <summary>
        /// The name of the selected subject scoring (from Scorings.Groups collection). You would use this
        /// as the key to find the scoring in the Scorings.Groups collection.
        /// </summary>
        public string SubjectScoring
        {
            // Returns the shown text, which is an empty string while nothing is selected; the
            // DropDownList style limits it to a listed name.
            get { return _subjectScoringComboBox.Text; }
        }

        /// <summary>
        /// The name of the selected reference scoring (from Scorings.Groups collection). You would use this
        /// as the key to find the scoring in the Scorings.Groups collection.
        /// </summary>
        public string ReferenceScoring
        {
            get { return _referenceScoringComboBox.Text; }
        }

        private void _subjectScoringComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shared by both combo boxes, so OK becomes enabled only once each has a selection;
            // the same name may be picked for both.
            _okButton.Enabled = _referenceScoringComboBox.SelectedIndex >= 0 && _subjectScoringComboBox.SelectedIndex >= 0;
        }

    }
}
