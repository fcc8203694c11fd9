/*
 * Prints the recording's interpretation notes in a single rich text field inside the detail
 * section. When that section formats, the notes are read through the workspace held by Context,
 * which the host must assign before the report runs. RTF notes first have their fields replaced
 * with workspace values; any other text is shown as it is.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Subreport for displaying the intepretation notes.
    /// </summary>
    public partial class InterpretationNotesSubReport : DataDynamics.ActiveReports.ActiveReport, IReportPart
    {
        IReportContext _context;

        /// <summary>
        /// Initializes a new instance of the subreport.
        /// </summary>
        public InterpretationNotesSubReport()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the detail controls already exist when their texts
            // are translated.
            BraneRix.ReportingSheets.Utils.UpdateTranslations(this.detail.Controls);
        }

        #region IReportPartPlugin Members

        /// <inheritdoc/>
        public bool KeepWithNext
        {
            get { return false; }
        }
        
        #endregion IReportPartPlugin Members

        private void OnDetailFormat(object sender, EventArgs e)
        {
            if (Context.Workspace != null)
            {
                // Notes that begin with the RTF header, for example "{\rtf1\ansi ...}", take the
                // RTF path, while plain text such as "Normal study" goes to Text. The notes string
                // must not be null here, or StartsWith throws.
                if (Context.Workspace.Recording.Info.InterpretationNotes.StartsWith("{\\rtf1"))
                {
                    string rtf = Context.Workspace.Recording.Info.InterpretationNotes;
                    rtf = BraneRix.UI.Core.Utility.ReplaceFieldsWithValues(rtf, Context.Workspace);

                    _notesField.RTF = rtf;
                }
                else
                {
                    _notesField.Text = Context.Workspace.Recording.Info.InterpretationNotes;
                }
            }
        }

        #region IReportPart Members

        /// <summary>
        /// Gets the current context object.
        /// </summary>
        public IReportContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }
        #endregion IReportPart Members

    }
}
