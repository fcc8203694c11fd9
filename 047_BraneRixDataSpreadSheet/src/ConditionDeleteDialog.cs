/*
 * Shows the given conditional-format sections as a checklist and returns the checked ones through
 * SectionsToDelete; it deletes nothing itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BraneRix.DataSpreadSheet.Resources;

namespace BraneRix.DataSpreadSheet
{
    public partial class ConditionDeleteDialog : Form
    {
        List<ConditionalFormatSection> _sections;

        public ConditionDeleteDialog(List<ConditionalFormatSection> sections)
        {
            this.InitializeComponent();

            _sections = sections;
        }

        void ConditionDeleteDialog_Load(object sender, EventArgs e)
        {
            // Items are added on Load; each entry shows the section's ToString text.
            foreach (var item in _sections)
            {
                _sectionsListBox.Items.Add(item);
            }
        }

        /// <summary>
        /// A new array of the same section objects, in list order; empty when nothing is checked.
        /// </summary>
        public ConditionalFormatSection[] SectionsToDelete
        {
            get
            {
                var result = new List<ConditionalFormatSection>();
                foreach (ConditionalFormatSection item in _sectionsListBox.CheckedItems)
                {
                    result.Add(item);
                }
                return result.ToArray();
            }
        }
    }
}
