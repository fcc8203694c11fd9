using System;
using System.ComponentModel;
using System.Drawing;
using Lorvitor.ApplicationModel;

namespace BraneRix.PelmeRel {
    /// <summary>
    /// Registers the online settings start page as a sheet. It has no thumbnail and no category.
    /// </summary>
    public sealed class OnlineSettingsStartPageSheetPlugin : SheetsPlugin, IWorkspaceAddin
    {
        public override string ID
        {
            get { return "BraneRix.OnlineSettingsStartPage"; }
        }

        public override string Name
        {
            get { return "Online Settings Start Page"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        public override SheetCategory Category
        {
            get { return SheetCategory.None; }
        }

        public override Image Thumbnail
        {
            get { return null; }
        }

        public override Type SheetType
        {
            get { return typeof(OnlineSettingsStartPageSheet); }
        }

        /// <summary>
        /// Delegates to the named overload with an empty name.
        /// </summary>
        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return CreateSheet(workspace, string.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new OnlineSettingsStartPageSheet(workspace, name);
        }

        /// <summary>
        /// This addin adds no menu entries and removes none on Unregister.
        /// </summary>
        public void Register(IWorkspace workspace, IMenuService menuService)
        {
        }

        public void Unregister(IWorkspace workspace)
        {
        }

        /// <summary>
        /// The sheet reports that it may not be closed.
        /// </summary>
        public override bool AllowClose
        {
            get { return false; }
        }
    }
}
