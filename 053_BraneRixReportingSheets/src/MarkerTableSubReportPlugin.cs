#region => Imports <=

using System;

using System.Windows.Forms; 
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.ReportingSheets.Properties;
using BraneRix.CommonStrings;

#endregion

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// This class will create a new instance of our MarkerTableSubReport.
    /// </summary>
    public sealed class MarkerTableSubReportPlugin : ReportPartPlugin
    {
        #region -> Miscellaneous <-

        /// <summary>
        /// Groups this part with the general entries in the report builder's part list.
        /// </summary>
        public override string Category
        {
            get { return Strings.GeneralCategory; }
        }

        public override System.Drawing.Image Thumbnail
        {
            get { return Resources.MarkerTable; }
        }

        /// <summary>
        /// The workspace argument is not used; each call returns a new, independent section, so two
        /// placements never share state.
        /// </summary>
        public override IReportPart CreateReportPart( IWorkspace workspace )
        {
            return new MarkerTableSubReport();
        }
        #endregion //  Miscellaneous

        #region => Overriden Properties <=
        /// <summary>
        /// Returns a unique identifier string for this plugin
        /// </summary>
        public override string ID
        {
            // Fixed key for this part type; changing it likely stops the builder matching this
            // plugin to parts placed earlier under the old key.
            get { return "BraneRix.ReportPart.MarkerTable"; }
        }

        /// <summary>
        /// Returns the end user recognizable name of this report part
        /// </summary>
        public override string Name
        {
            get { return Strings.MarkerTableName; }
        }

        /// <summary>
        /// Returns the version number of this plugin.
        /// </summary>
        public override Version Version
        {
            // Built fresh on each read, so callers get 1.0.0 and cannot alter a shared instance.
            get { return new Version( 1, 0, 0 ); }
        }

        /// <summary>
        /// Creates an edit control for the Marker Table report part
        /// </summary>
        /// <returns>a Windows Forms Control instance</returns>
        public override Control CreateEditor()
        {
            // Each call builds a new editor control, so no edit state carries over between
            // editors.
            return new MarkerTableSubReportEditor();
        }

        #endregion // Overriden Properties
    }
}
