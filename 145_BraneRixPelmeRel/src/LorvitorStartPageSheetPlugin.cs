using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Summary description for LorvitorStartPageSheetPlugin.
    /// </summary>
    public sealed class LorvitorStartPageSheetPlugin : SheetsPlugin, IWorkspaceAddin
    {
        #region SheetsPlugin Members

        /// <summary>
        /// Get the unique identifier of the plugin
        /// </summary>
        public override string ID
        {
            // Constant identifier returned on every call.
            get { return "BraneRix.LorvitorStartPage"; }
        }

        /// <summary>
        /// Get the human-readable name of the plugin
        /// </summary>
        public override string Name
        {
            get { return "Lorvitor Start Page"; }
        }


        /// <summary>
        /// Get the version of the plugin
        /// </summary>
        public override Version Version
        {
            // Each read returns a new Version instance.
            get { return new Version(1, 0, 0); }
        }

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            // A sheet created without a name gets an empty string, not null.
            return new LorvitorStartPageSheet(workspace, string.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new LorvitorStartPageSheet(workspace, name);
        }

        public override Type SheetType
        {
            get { return typeof (LorvitorStartPageSheet); }
        }

        public override SheetCategory Category
        {
            // Places the sheet in the Intro category.
            get { return SheetCategory.Intro; }
        }

        public override Image Thumbnail
        {
            // This plugin supplies no thumbnail image.
            get { return null; }
        }

        #endregion

        #region IWorkspaceAddin Members

        /// <summary>
        /// This method is called when the plugin is registered.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="menuService">The menu service.</param>
        public void Register(IWorkspace workspace, IMenuService menuService)
        {
        }

        /// <summary>
        /// This method is called when the plugin is unregistered.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        public void Unregister(IWorkspace workspace)
        {
        }

        #endregion

        /// <summary>
        /// Always false, so the start page sheet cannot be closed.
        /// </summary>
        public override bool AllowClose
        {
            get { return false; }
        }
    }
}
