/*
 * An application sheet titled "All Settings" that hosts an AllSettingsPage for the workspace. It
 * has no sheet model, reports itself loaded at all times and uses group category 1000. CreateUI
 * builds the page and keeps it in Control, so Closing can pass the close on to it.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using BraneRix.UI.Forms.Settings;
using BraneRix.UI.Forms.Settings.PropertyGridHelpers;
using System.Drawing;
using System.Windows.Forms;
using log4net.Appender;
using Lorvitor.ComponentModel.Constants;

namespace BraneRix.SignalSheets.Settings
{
    public class AllSettingsSheet : AppSheet
    {
        public AllSettingsSheet(IWorkspace workspace)
            : base(workspace, "All Settings")
        {
            SheetTabColor = Color.White;
        }

        public override ISheetPlugin Plugin
        {
            get
            {
                // Every read of this property returns a new plugin instance.
                return new AllSettingsSheetPlugin();
            }
        }

        public override SheetModel GetModel()
        {
            return null;
        }

        public override Control CreateUI()
        {
            AllSettingsPage ctrl = new AllSettingsPage(Workspace);
            Control = ctrl;
            ctrl.BackColor = SheetTabColor;
            return ctrl;
        }

        public override bool IsLoaded
        {
            get { return true; }
        }

        public override void Closing()
        {
            // Acts only once CreateUI has stored an AllSettingsPage in Control; before that,
            // closing does nothing.
            if (Control != null && Control is AllSettingsPage)
            {
                ((AllSettingsPage) Control).OnClosing();
            }
        }

        public override int GroupCategory
        {
            get
            {
                return 1000;
            }
        }
    }
}
