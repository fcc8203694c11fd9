/*
 * Application sheet that hosts the online settings start page. An empty name is replaced by the
 * localized start page title. The sheet always reports itself loaded and always hides its tab.
 * CreateUI builds a new control each call, hands it the workspace and keeps it as the sheet's
 * Control.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using System.Windows.Forms;

namespace BraneRix.PelmeRel
{
    public class OnlineSettingsStartPageSheet : AppSheet
    {
        /// <summary>
        /// Each access returns a new plugin instance.
        /// </summary>
        public override ISheetPlugin Plugin { get { return new OnlineSettingsStartPageSheetPlugin(); } }

        public override int GroupCategory { get { return 0; } }

        public OnlineSettingsStartPageSheet(IWorkspace workspace, string name) :
            base(workspace, name == string.Empty ? Resources.Strings.StartPage : name)
        {
        }

        public override bool IsLoaded
        {
            get { return true; }
        }

        public override Control CreateUI()
        {
            OnlineSettingsStartPageControl control = new OnlineSettingsStartPageControl() { Workspace = Workspace };
            Control = control;

            return control;
        }

        public override bool ShowTab
        {
            // The getter always returns false, but the setter still stores the value in the base.
            get { return false; }
            set { base.ShowTab = value; }
        }
    }
}
