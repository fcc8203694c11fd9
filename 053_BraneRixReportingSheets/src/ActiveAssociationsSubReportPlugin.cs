/*
 * Describes the active associations report part to the plugin host. It gives a fixed identifier, a
 * localized name and category, a thumbnail from the resources and version 1.0.0, and builds the
 * part itself on request. No settings editor is offered, since CreateEditor returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Plugin for active associations sub report.
    /// </summary>
    public class ActiveAssociationsSubReportPlugin : ReportPartPlugin
    {
        #region Plugin Members

        /// <inheritdoc/>
        public override string Category
        {
            get { return Strings.CategroryInformation; }
        }

        /// <inheritdoc/>
        public override System.Drawing.Image Thumbnail
        {
            get
            {
                return Properties.Resources.AnalysisProtocol;
            }
        }

        /// <inheritdoc/>
        public override IReportPart CreateReportPart(IWorkspace workspace)
        {
            // Each call returns a new subreport, so separate report runs never share one instance.
            return new ActiveAssociationsSubReport();
        }

        #endregion Plugin Members


        #region PluginBase Members

        /// <inheritdoc/>
        public override string ID
        {
            // The identifier is a constant string, so it stays the same in every language, unlike
            // Name and Category.
            get { return "BraneRix.ReportPart.ActiveAssociations"; }
        }

        /// <inheritdoc/>
        public override string Name
        {
            get { return Strings.ActiveAssociations; }
        }

        /// <inheritdoc/>
        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <inheritdoc/>
        public override Control CreateEditor()
        {
            return null;
        }
        #endregion
        
    }
}
