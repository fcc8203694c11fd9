/*
 * Describes a built-in grid-style sheet template. Its name and ID come from resources and
 * constants and cannot be changed, because both setters discard the value. Creating a sheet is
 * handed to the sheet plugin that the workspace's application has registered under the spreadsheet
 * plugin name. Apply then gives the new sheet its untitled default name.
 */
using BraneRix.DataSpreadSheet.Resources;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.DataSpreadSheet
{
    public class BlankSignalMatrixTemplate : SignalSheetTemplate
    {
        public BlankSignalMatrixTemplate() : base()
        {
            // Marks sheets from this template as grids; this is the only state the constructor
            // sets.
            IsGridSheet = true;
        }

        #region SignalSheetTemplate Overrides

        public override string Name
        {
            get { return Strings.EmtpySignalMatrix; }
            set { }
        }
        public override System.Guid ID
        {
            get { return BraneRix.ComponentModel.Constants.Sheets.BlankSignalGridID; }
            set { }
        }

        public override bool IsSystem
        {
            get
            {
                return true;
            }
        }

        public override bool IsOverviewSheet
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns null when no sheet plugin named "BraneRix.DataSpreadsheet" is registered, so
        /// callers must handle a null sheet.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace)
        {
            ISheetPlugin plugin
                = workspace.Application.SheetPlugins.FindSheet("BraneRix.DataSpreadsheet");

            return (plugin != null)
                ? plugin.CreateSheet(workspace)
                : null;
        }

        public override void Apply(ISheet inSheet)
        {
            // Only the name is set; any other sheet state is left as the plugin created it.
            inSheet.Name = Resources.Strings.UntitledSignalMatrix;
        }
        #endregion // SignalSheetTemplate Overrides     
    }
}
