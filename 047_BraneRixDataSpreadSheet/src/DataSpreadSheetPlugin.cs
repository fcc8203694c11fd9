using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataSpreadSheet.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// The DataSpreadSheet Plugin.
    /// </summary>
	public sealed class DataSpreadSheetPlugin : SheetsPlugin, IAppAddin
    {
        /// <summary>
        /// Gets the ID
        /// </summary>
		public override string ID
        {
            // The plugin's identity is this constant string, so changing it changes which plugin
            // the host sees.
            get { return "BraneRix.DataSpreadsheet"; }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
		public override string Name
        {
            get { return Strings.SignalGrid; }
        }

        /// <summary>
        /// Gets the Version.
        /// </summary>
		public override Version Version
        {
            // A new Version is built on each read, so compare it by value, not by reference.
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// Creates a sheet.
        /// </summary>
        /// <param name="workspace">Lorvitor Workspace.</param>
        /// <returns>A <see cref="DataSheet"/> with a default name.</returns>
		public override ISheet CreateSheet(IWorkspace workspace)
        {
            // The name is passed as an empty string, and DataSheet decides what that means.
            return new DataSheet(workspace, string.Empty);
        }

        /// <summary>
        /// Creates a sheet.
        /// </summary>
        /// <param name="workspace">Lorvitor Workspace.</param>
        /// <param name="name">Sheet Name.</param>
        /// <returns>A <see cref="DataSheet"/> with the given name.</returns>
        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new DataSheet(workspace, name);
        }

        /// <summary>
        /// Gets the <see cref="SheetCategory"/>
        /// </summary>
        public override SheetCategory Category
        {
            get { return SheetCategory.Analysis; }
        }

        /// <summary>
        /// Gets the Thumbnail.
        /// </summary>
		public override Image Thumbnail
        {
            // Null means this plugin supplies no thumbnail image.
            get { return null; }
        }

        /// <summary>
        /// Gets the <see cref="DataSheet"/>
        /// </summary>
        public override Type SheetType
        {
            // Keep this in step with the type that both CreateSheet overloads construct.
            get { return typeof(DataSheet); }
        }

        /// <summary>
        /// Registers the Plugin with the Lorvitor Application.
        /// </summary>
        /// <param name="application">Lorvitor <see cref="IApplication"/></param>
        public void Register(IApplication application)
        {
            // Identity Editor for the Collection Settings
            // DO NOT REMOVE THIS CALL TO REGISTER THE IDENTITY EDITOR
            application.FormattingEditors.Register(new SignalGridIdentityEditor());

            // special editors (do not map to specific format types)
            // text, numeric, and timestamp
            application.FormattingEditors.Register(new SignalGridTextEditor());
            // The number and time stamp editors are registered without regard to any format a
            // column carries.
            application.FormattingEditors.Register(new SignalGridNumberEditor());
            application.FormattingEditors.Register(new SignalGridTimeStampEditor());

            // editors mapped to specific format types
            application.FormattingEditors.Register(new SignalGridScoringEditor());
            application.FormattingEditors.Register(new SignalGridMarkerEditor());
            application.FormattingEditors.Register(new SignalGridFormulaEditor());
            application.FormattingEditors.Register(new SignalGridBoutEditor());
            // This editor appears only for columns that carry a DurationFormat, because of its
            // IsVisible check.
            application.FormattingEditors.Register(new SignalGridDurationFormatEditor());
            application.FormattingEditors.Register(new DerivedSignalsPropertyEditor());

            // Blank Signal Matrix template
            application.Templates.AddDefaultTemplate(new BlankSignalMatrixTemplate());
        }
    }
}
