/*
 * Lets the user edit an ordered list of conditions, each shown in its own ConditionalFormatSection
 * stacked in a panel. The constructor builds one section per supplied condition, or one blank
 * section when none are given, and the add and delete buttons change the list later.
 * _conditionSections is the shared state: it keeps sections in display order, feeds the Conditions
 * result and drives OK-button validation, which each section triggers through its ConditionChanged
 * event.
 */
using Lorvitor.SystemUI;
using BraneRix.DataSpreadSheet.Conditions;
using BraneRix.DataSpreadSheet.Resources;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Dialog the user can use to select a set of conditions for use with signal sets conditional formatting.
    /// </summary>
    public partial class ConditionalFormattingDialog : Form
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionalFormattingDialog"/> class.
        /// </summary>
        /// <param name="conditions">The pre-existing set of conditions for this dialog.</param>
        public ConditionalFormattingDialog(ConditionBase[] conditions)
        {
            InitializeComponent();

            // An empty array still yields one blank section, so the dialog never opens with
            // nothing to edit; the array itself is read without a null check.
            if (conditions.Length == 0)
            {
                AddNewCondition();
            }
            else
            {
                foreach (var condition in conditions)
                {
                    AddCondition(condition);
                }
            }
        }

        #endregion Public Constructors

        /// <summary>The conditions of the sections, in their order.</summary>
        public ConditionBase[] Conditions => _conditionSections.ConvertAll(section => section.Condition).ToArray();

        #region Private Methods

        private void ConditionalFormattingDialog_Load(object sender, System.EventArgs e)
        {
        }

        private void AddNewCondition()
        {
            AddCondition(null);
        }

        private void AddCondition(ConditionBase condition)
        {
            ConditionalFormatSection newSection = new ConditionalFormatSection(condition);
            newSection.Dock = DockStyle.Top;
            // Numbers are 1-based and come from the panel's child count, which holds only
            // sections: with two sections present the new one gets 3.
            newSection.ConditionIndex = _conditionPanel.Controls.Count + 1;
            newSection.ConditionChanged += section_ConditionChanged;

            _conditionPanel.Controls.Add(newSection);
            // Moving the new control to z-order 0 makes WinForms dock it last, so it sits below
            // earlier top-docked sections and the on-screen order matches the list order.
            _conditionPanel.Controls.SetChildIndex(newSection, 0);

            _conditionSections.Add(newSection);
        }

        private void section_ConditionChanged(object sender, System.EventArgs e)
        {
            // OK is enabled only when there is at least one section and every section reports a
            // valid condition; the && stops reading IsValid after the first invalid one.
            if (_conditionSections.Count > 0)
            {
                bool isValid = true;
                foreach (var section in _conditionSections)
                {
                    isValid = isValid && section.Condition.IsValid;
                }

                _okButton.Enabled = isValid;
            }
            else
            {
                _okButton.Enabled = false;
            }
        }

        private void _addButton_Click(object sender, System.EventArgs e)
        {
            AddNewCondition();
        }

        private void _deleteButton_Click(object sender, System.EventArgs e)
        {
            using (var dialog = new ConditionDeleteDialog(_conditionSections))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var section in dialog.SectionsToDelete)
                    {
                        // Unsubscribing before removal keeps a deleted section from re-running
                        // validation.
                        section.ConditionChanged -= section_ConditionChanged;
                        _conditionSections.Remove(section);
                        _conditionPanel.Controls.Remove(section);
                    }

                    // Remaining sections are renumbered from 1 in list order, so deleting the
                    // second of three leaves 1 and 2.
                    int index = 1;
                    foreach (var section in _conditionSections)
                    {
                        section.ConditionIndex = index++;
                    }
                }
            }
        }

        #endregion Private Methods

        #region Private Fields

        private List<ConditionalFormatSection> _conditionSections = new List<ConditionalFormatSection>();

        #endregion Private Fields
    }
}
