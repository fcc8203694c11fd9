using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.Statistics;
using BraneRix.PSGReportParts.ApneaScreen;
using BraneRix.CommonStrings;
using BraneRix.PSGReportParts;

namespace BraneRix.PSGReportParts.ApneaScreen
{
    /// <summary>
    /// Creates OnePageSummary Report Parts
    /// </summary>
    public sealed class OnePageSummaryReportPartPlugin : ReportPartPlugin
    {
        /// <summary>
        /// Gets the category under which this report part must be listed in the UI.
        /// </summary>
        public override string Category
        {
            // The category text comes from the shared string resources, so it follows the current
            // UI language.
            [System.Diagnostics.DebuggerStepThrough]
            get { return Strings.CategoryRespiratory; }
        }

        /// <summary>
        /// Gets the report part thumbnail image.
        /// </summary>
        public override Image Thumbnail
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Properties.Resources.OneDaySummaryReport; }
        }

        /// <summary>
        /// Creates the report part object.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns></returns>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // A new part is created on every call, and the workspace argument is not passed to it.
            return new OnePageSummaryReportPart();
        }

        /// <summary>
        /// Unique report part type ID.
        /// </summary>
        public override string ID
        {
            // This string is the type's unique ID, so changing it may stop parts saved under the
            // old value from being matched to this plugin.
            [System.Diagnostics.DebuggerStepThrough]
            get { return "BraneRix.ReportPart.OnePageSummary"; }
        }

        /// <summary>
        /// Name of the report part. Uniquely IDs the report part in the UI.
        /// </summary>
        public override string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "One Page Respiration Summary"; }
        }

        /// <summary>
        /// Gets the report part version.
        /// </summary>
        public override Version Version
        {
            // A fresh Version object is returned on each read, so compare versions by value rather
            // than by reference.
            [System.Diagnostics.DebuggerStepThrough]
            get { return new Version(1,0,0); }
        }

		/// <summary>
		/// This method must return an instance of the report part binding editor.
		/// Returned object must implement the <once>WizardPane</once> interface.
		/// </summary>
		/// <returns>Instance of a WinForms control implementing <once>WizardPane</once> interface.</returns>
        public override Control CreateEditor()
        {
            // Each call returns a new editor control, so a caller that shows it owns it and must
            // dispose it.
            return new OnePageSummaryReportPartEditor();
        }
    }
}
