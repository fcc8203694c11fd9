using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// Defines the BatchSheet plugin.
    /// </summary>
    public sealed class BatchSheetPlugin : SheetsPlugin
    {
        #region BatchSheetPlugin Members

        /// <summary>
        /// Create a sheet.
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // An empty name makes the sheet fall back to the localized BatchRunner title.
            return new BatchRunnerSheet(workspace, string.Empty);
        }

        /// <summary>
        /// Create a sheet.
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new BatchRunnerSheet(workspace, name);
        }

        /// <summary>
        /// Returns the plugin ID.
        /// </summary>
        public override string ID
        {
            // A literal identifier that is never localized, unlike Name.
            get { return "BraneRix.BatchSheet"; }
        }

        /// <summary>
        /// Returns the name of this plugin.
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.BatchProcessingName; }
        }

        /// <summary>
        /// Returns the sheet type.
        /// </summary>
        public override Type SheetType
        {
            // Matches the type that both CreateSheet overloads construct.
            get { return typeof(BatchRunnerSheet); }
        }

        /// <summary>
        /// Returns the BraneRix bundle version this cost was introduced.
        /// </summary>
        public override Version Version
        {
            // Fixed at 1.0.0, independent of the assembly version.
            get { return new Version(1, 0, 0); }
        }
        /// <summary>
        /// Get the InstanceCount that identifies the number of instances that this sheet can have.
        /// </summary>
        public override InstanceCount InstanceCount
        {
            // Only one instance of this sheet is requested.
            get { return Lorvitor.ApplicationModel.InstanceCount.OnlyOne; }
        }
        /// <summary>
        /// Get the sheet category.
        /// </summary>
        public override SheetCategory Category
        {
            get { return SheetCategory.Utilities; }
        }

        /// <summary>
        /// Indicates plugin thumbnail image for cache menu item.
        /// Return NULL if plugin is NOT cacheable.
        /// </summary>
        public override Image Thumbnail
        {
            get { return null; }
        }

        #endregion
    }
}
