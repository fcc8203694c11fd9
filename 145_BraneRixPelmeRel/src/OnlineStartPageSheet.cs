/*
 * Shows the online start page as a workspace sheet that has no tab. An empty name falls back to a
 * resource string, and a non-null workspace gets a white tab colour. CreateUI builds the page
 * control, binds it to the workspace and keeps it as the sheet's control. While the page is
 * visible, task windows cannot auto-show.
 */
using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.PelmeRel.Resources;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Start page of the Online
    /// </summary>
    public class OnlineStartPageSheet : AppSheet
    {
        /// <inheritdoc />
        public override bool ShowTab => false;

        /// <summary>
        /// Never reassigned, so CanEditSubject always returns true.
        /// </summary>
        private readonly bool _mainPageActive = true;

        /// <summary>
        /// Start page initializing
        /// </summary>
        /// <param name="workspace">Workspace for the sheet</param>
        /// <param name="name">Sheet Name </param>
        public OnlineStartPageSheet(IWorkspace workspace, string name)
            : base(workspace, name == string.Empty ? Strings.StartPage : name)
        {
            // A null workspace skips the tab colour.
            if (workspace == null)
                return;

            SheetTabColor = Color.White;
        }

        /// <inheritdoc />
        public override Control CreateUI()
        {
            var control = new OnlineStartPageControl { Workspace = Workspace };
            Control = control;
            return control;
        }

        /// <inheritdoc />
        public override bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                base.IsVisible = value;
                if (Workspace != null)
                {
                    // Reads the base getter after setting it, not value itself.
                    if (IsVisible)
                    {
                        Workspace.TaskWindows.CanAutoShow = false;
                    }
                    else
                    {
                        Workspace.TaskWindows.CanAutoShow = true;
                    }
                }
            }
        }

        /// <inheritdoc />
        public override ISheetPlugin Plugin
        {
            // Each read creates a new plugin instance.
            get { return new OnlineStartPageSheetPlugin(); }
        }

        /// <inheritdoc />
        public override bool IsLoaded
        {
            // Reports loaded even before CreateUI has run.
            get { return true; }
        }

        /// <inheritdoc />
        public override bool CanEditSubject => _mainPageActive;

        /// <inheritdoc />
        public override bool CanRename => false;

        /// <inheritdoc />
        public override int GroupCategory => 0;
    }
}
