/*
 * Registers a start-page sheet with the Lorvitor sheet framework and builds its UI.
 * StartPageSheetPlugin creates StartPageSheet instances. When asked for its UI, each sheet creates
 * a StartPageControl bound to its workspace and renames itself once workspace loading finishes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.StartPageSheet
{
    public class StartPageSheet : AppSheet
    {
        private StartPageSheet()
        { }

        /// <summary>
        /// An empty name falls back to a resource text, which the plugin's one-argument CreateSheet
        /// relies on.
        /// </summary>
        public StartPageSheet(IWorkspace workspace, string name)
            : base(workspace, name == string.Empty ? TextResources.GetText1() : name)
        {
            this.SheetTabColor = Color.SteelBlue;
        }

        /// <summary>
        /// Creates the start page control / GUI.
        /// </summary>
        public override Control CreateUI()
        {
            _startPageControl = new StartPageControl();
            _startPageControl.Workpspace = Workspace;

            base.Control = _startPageControl;

            // When the workspace reports loading finished, the sheet's name is set to the fixed
            // value "StartPage", replacing the name given at construction.
            Workspace.LoadingFinished += new EventHandler<RecordingArgs>(OnLoadingFinished);

            return _startPageControl;
        }

        private void OnLoadingFinished(object sender, RecordingArgs args)
        {
            base.Name = "StartPage";
        }

        /// <summary>
        /// Returns a fresh plugin on each access; GroupCategory below reads its value the same way.
        /// </summary>
        public override ISheetPlugin Plugin
        {
            get { return new StartPageSheetPlugin(); }
        }

        public override bool IsLoaded
        {
            get { return true; }
        }

        public override int GroupCategory { get { return new StartPageSheetPlugin().GroupCategory; } }

        private StartPageControl _startPageControl;
    }

    /// <summary>
    /// Plugin registration.
    /// </summary>
    public sealed class StartPageSheetPlugin : SheetsPlugin
    {
        public StartPageSheetPlugin()
        { }

        public override string ID
        {
            get { return "D501F7CE-D914-4cf0-A8E7-082E11C9232D"; }
        }

        public override string Name
        {
            get { return TextResources.GetText2(); }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override ISheet CreateSheet(IWorkspace workspace)
        {
            return new StartPageSheet(workspace, string.Empty);
        }

        public override ISheet CreateSheet(IWorkspace workspace, string name)
        {
            return new StartPageSheet(workspace, name);
        }

        public override Type SheetType
        {
            get { return typeof(StartPageSheet); }
        }

        public override SheetCategory Category
        {
            get { return SheetCategory.CustomSheet; }
        }

        /// <summary>
        /// No thumbnail image is supplied for this plugin.
        /// </summary>
        public override Image Thumbnail
        {
            get
            {
                return null;
            }
        }
    }
}
