/*
 * Describes two closable, single-instance core sheets, an all-settings sheet and a settings sheet,
 * to the host with fixed IDs, names, version 1.0.0 and no thumbnail. Each plugin builds its own
 * sheet type from the workspace on request.
 */
using System;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Settings 
{
    public sealed class AllSettingsSheetPlugin : SheetsPlugin
    {
		public override string ID
		{
			get { return "BraneRix.AllSettingsSheet"; }
		}

		public override string Name
		{
			get { return "All Settings"; }
		}

		public override bool AllowClose
		{
			get { return true; }
		}

		public override System.Version Version
		{
			get { return new System.Version(1, 0, 0); }
		}

		public override ISheet CreateSheet(IWorkspace workspace)
		{
			return new AllSettingsSheet(workspace);
		}

		/// <summary>
		/// The name argument is ignored, so this overload builds the same sheet as the
		/// workspace-only overload.
		/// </summary>
		public override ISheet CreateSheet(IWorkspace workspace, string name)
		{
			return new AllSettingsSheet(workspace);
		}

		public override Type SheetType { get { return typeof(AllSettingsSheet); } }

        public override InstanceCount InstanceCount
		{
			get { return InstanceCount.Singleton; }
		}

		public override SheetCategory Category
		{
			get { return SheetCategory.Core; }
		}

		public override System.Drawing.Image Thumbnail
		{
			get { return null;}
		}

	}


    public sealed class SettingsSheetPlugin : SheetsPlugin
    {
        public override string ID
        {
            get { return "BraneRix.SettingsSheet"; }
        }

        public override string Name
        {
            get { return "Settings"; }
        }

        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// Creation without a data object passes null as the sheet's data.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new SettingsSheet(workspace, null);
        }

        /// <summary>
        /// The name is ignored here as well, and null is passed as data.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace, string name )
        {
            return new SettingsSheet(workspace, null);
        }

        /// <summary>
        /// Only this overload forwards the caller's data object to the new SettingsSheet,
        /// unchanged.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace, string name, Object data)
        {
            return new SettingsSheet(workspace, data);
        }

        public override Type SheetType { get { return typeof(SettingsSheet); } }

        public override InstanceCount InstanceCount
        {
            get { return InstanceCount.Singleton; }
        }
        public override bool AllowClose
		{
			get { return true; }
		}
		public override SheetCategory Category
		{
			get { return SheetCategory.Core; }
		}

		public override System.Drawing.Image Thumbnail
		{
			get { return null;}
		}
    }
}
