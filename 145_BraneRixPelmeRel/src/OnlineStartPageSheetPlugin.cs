using System;
using System.ComponentModel;
using System.Drawing;
using log4net;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// The sheet plugin for <see cref="OnlineStartPageSheet"/>
    /// </summary>
    public sealed class OnlineStartPageSheetPlugin : SheetsPlugin, IWorkspaceAddin
    {
        /// <inheritdoc />
        public override string ID => "BraneRix.OnlineStartPage";

        /// <inheritdoc />
        public override string Name => "Online Start Page";

        /// <inheritdoc />
        public override Version Version => new Version(1, 0, 0);


        /// <inheritdoc />
        public override ISheet CreateSheet(IWorkspace workspace) => new OnlineStartPageSheet(workspace, string.Empty);

        /// <inheritdoc />
        public override ISheet CreateSheet(IWorkspace workspace, string name) => new OnlineStartPageSheet(workspace, name);

        /// <inheritdoc />
        public override Type SheetType => typeof(OnlineStartPageSheet);

        /// <inheritdoc />
        public override SheetCategory Category => SheetCategory.Root;

        /// <inheritdoc />
        public override Image Thumbnail => null;

        /// <inheritdoc />
        public void Register(IWorkspace workspace, IMenuService menuService)
        { }

        /// <inheritdoc />
        public void Unregister(IWorkspace workspace)
        { }

        /// <inheritdoc />
        public override bool AllowClose => false;
    }
  
}
