// Written from its caller SheetTemplatesDialog and its twins SignalTemplatesPage and
// OverviewTemplatesPage): the page listing the user's grid (data sheet) templates.
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Settings page that lists the application's grid sheet templates. Nothing is saved here;
    /// deletions are only reported through DeletedTemplates.
    /// </summary>
    public class GridTemplatesPage : SettingsPage
    {
        private IWorkspace _workspace;
        private SheetTemplatesListBox _templateListBox;

        public GridTemplatesPage(IWorkspace workspace)
        {
            _templateListBox = new SheetTemplatesListBox();
            _templateListBox.BackColor = SystemColors.ControlLightLight;
            _templateListBox.Dock = DockStyle.Fill;
            _templateListBox.Name = "_templateListBox";
            Controls.Add(_templateListBox);
            Name = "GridTemplatesPage";
            _workspace = workspace;
        }

        public override string Heading
        {
            get { return CommonStrings.Strings.Grid; }
        }

        public override Image Image
        {
            get { return Properties.Resources.View_Details_32_n_p; }
        }

        public override async System.Threading.Tasks.Task OnApply()
        {
        }

        public ISheetTemplate[] DeletedTemplates
        {
            get { return _templateListBox.DeletedTemplates; }
        }

        protected override async System.Threading.Tasks.Task InitializeSettings()
        {
            // Without a workspace the list stays empty.
            if (_workspace != null)
                _templateListBox.SetTemplates(_workspace.Application.Templates.SheetTemplates, false, true, null);
        }
    }
}
