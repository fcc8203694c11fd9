/*
 * Hosts LogViewerControl as an application sheet. The sheet's name defaults to the Log_Viewer
 * resource when it is empty. CreateUI builds the control from the sheet's workspace and the sheet
 * itself. Print and PageSetup are passed on to that control once it exists. Each access to Plugin
 * or GroupCategory creates a new LogViewerSheetPlugin.
 */
using Lorvitor.ApplicationModel;
using BraneRix.ComponentModel.Resources;
using BraneRix.UI.Forms;

namespace BraneRix.LogViewer
{
    public class LogViewerSheet : AppSheet
    {
        /// <summary>
        /// Only string.Empty is replaced by the resource name. A null name is passed through
        /// unchanged.
        /// </summary>
        public LogViewerSheet(IWorkspace workspace, string name) :
            base(workspace, name == string.Empty ? Resource.Log_Viewer : name)
        {
            SheetTabColor = System.Drawing.Color.Snow;
        }

        public override System.Windows.Forms.Control CreateUI()
        {
            this.Control = new LogViewerControl(Workspace, this);

            return this.Control;
        }

        public override bool CanPrint
        {
            get { return true; }
        }

        public override void PageSetup()
        {
            // Before CreateUI has run, Control is null, so this call and Print do nothing.
            if (Control != null && Control is LogViewerControl)
                ((LogViewerControl)Control).PageSetup();
        }

        public override void Print()
        {
            if (Control != null && Control is LogViewerControl)
                ((LogViewerControl)Control).Print();
        }

        public override ISheetPlugin Plugin
        {
            get { return new LogViewerSheetPlugin(); }
        }

        // the newer base's sheet group (the older base had none): its plugin's
        public override int GroupCategory { get { return new LogViewerSheetPlugin().GroupCategory; } }

        public override int HelpID
        {
            get
            {
                return 5005;
            }
        }

        /// <summary>
        /// Always reports loaded, whatever the workspace's state.
        /// </summary>
        public override bool IsLoaded
        {
            get
            {
                return true;
            }
        }
    }
}
