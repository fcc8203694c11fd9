using System;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets {
    /// <summary>
    /// Plugin that registers the report editor sheet with the workspace.
    /// </summary>
    public class ReportEditorSheetPlugin : SheetsPlugin
    {
        /// <summary>
        /// Unique identifier of this plugin
        /// </summary>
        public override string ID {
            // Identifier by which saved workspaces find this plugin; changing it stops older saved
            // sheets from resolving.
            get { return "BraneRix.ReportEditorSheet"; }
        }

        /// <summary>
        /// Name of this plugin
        /// </summary>
        public override string Name {
            get { return Strings.ReportEditorName; }
        }

        /// <summary>
        /// Get the product version number
        /// </summary>
        public override Version Version {
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Creates a sheet
        /// </summary>
        /// <param name="workspace">Workspace object of the current recording</param>
        /// <returns><see cref="ISheet"/></returns>
        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // No template is supplied, so the sheet has to be left on CreateNew; Edit or
            // CreateNewFrom would then work on null.
            return new ReportEditorSheet(workspace, string.Empty, null);
        }

        /// <summary>
        /// Creates a sheet with a given name
        /// </summary>
        /// <param name="workspace">Workspace object of the current recording</param>
        /// <param name="name"><see cref="ISheet"/></param>
        /// <returns><see cref="ISheet"/></returns>

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new ReportEditorSheet(workspace, name, null);
        }

        public override SheetCategory Category
        {
            get { return SheetCategory.Report; }
        }

        /// <summary>
        /// Returns a thumbnail image of the sheet
        /// </summary>
        public override Image Thumbnail
        {
            // No thumbnail is provided for this sheet type.
            get { return null; }
        }

        /// <summary>
        /// Returns the type of the sheet
        /// </summary>
        public override Type SheetType
        {
            get { return typeof(ReportEditorSheet); }
        }
    }
}
