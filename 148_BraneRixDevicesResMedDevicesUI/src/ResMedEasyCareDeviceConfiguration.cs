/*
 * A wizard page that lets the user point the device at a custom folder, and keeps that choice as
 * device properties in the DeviceUIContext the host assigns. On Load it resets to defaults, then
 * overlays any values already stored in the context, so the context must be set before Load for
 * those values to appear. The checkbox enables or disables the path box and browse button. Each
 * path edit raises a status change, and leaving the page or applying writes the checkbox, path and
 * page title back into the context.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ApplicationModel;
using BraneRix.ApplicationModel.Device;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DataAccess;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;
using System.IO;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.ResMedDevicesUI
{
    [DesignTimeVisible(false)]
    public partial class ResMedEasyCareDeviceConfiguration : WizardPage, IDeviceUIContextProvider
    {
        private DeviceUIContext _context;
        private IWorkspace _workspace;

        public ResMedEasyCareDeviceConfiguration(IWorkspace workspace)
        {
            InitializeComponent();

            Title = Strings.ResMedEasyCareInterfaceName;
            _workspace = workspace;
        }

        public override bool IsValid
        {
            get
            {
                // Validity depends only on the path box naming an existing directory, whatever the
                // checkbox state.
                return Directory.Exists(_customPreferencesTextBox.Text);
            }
        }

        public override void RestoreDefaults(bool restoreAll)
        {
            // The default path is the user's Personal folder plus "ResMed"; restoreAll is not
            // consulted.
            _customPreferencesTextBox.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ResMed");
            // If the box was checked, this fires CheckedChanged, which disables the path box and
            // browse button.
            _useCustomPreferencesCheckBox.Checked = false;
        }

        public override void OnKillActive()
        {
            // Leaving the page stores the current values, so they survive moving between wizard
            // pages.
            OnApply();
        }

        public override void OnApply()
        {
            // Without a context there is nowhere to store the values, so nothing is written.
            if (_context != null)
            {
                _context.DeviceProperties["UseCustomPreferencesLocation"] = _useCustomPreferencesCheckBox.Checked;
                _context.DeviceProperties["CustomPreferencesLocation"] = _customPreferencesTextBox.Text;
                _context.DeviceProperties["Label"] = Title;
            }
        }

        private void ConfigurationWizardPage_Load(object sender, EventArgs e)
        {
            if (_workspace == null)
                return;

            // Defaults go first so stored values below can override them; a missing key, or one of
            // another type, leaves its default in place.
            this.RestoreDefaults(true);
           
            // we are actually going to write out our device properties in onkillfocus
            // but since we would like to display our preexisting state, we need to read
            // them in.   we can't read them in in the walkthru paradigm until advance and
            // it doesn't seem right to advance into the walkthru for informational reasons
            if (_context != null)
            {
                // Checking the type first keeps the casts below from failing.
                if(_context.DeviceProperties.ValueExists("UseCustomPreferencesLocation", typeof(bool)))
                    _useCustomPreferencesCheckBox.Checked = (bool)_context.DeviceProperties["UseCustomPreferencesLocation"];
                if (_context.DeviceProperties.ValueExists("CustomPreferencesLocation", typeof(string)))
                    _customPreferencesTextBox.Text = (string)_context.DeviceProperties["CustomPreferencesLocation"];
            }
        }

        #region IDeviceUIContextProvider Members

        public DeviceUIContext DeviceUIContext
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        #endregion

        private void _customPreferencesTextBox_TextChanged(object sender, EventArgs e)
        {
            // IsValid depends on this text, so each edit signals a status change.
            RaiseStatusChanged(); 
        }

        private void _useCustomPreferencesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _customPreferencesTextBox.Enabled = _useCustomPreferencesCheckBox.Checked;
            _browseButton.Enabled = _useCustomPreferencesCheckBox.Checked;
        }

        private void _browseButton_Click(object sender, EventArgs e)
        {
            FolderSelectDialog dlg = new FolderSelectDialog();
            dlg.Title = Strings.EasyCareEDFFileLocation;
            dlg.InitialDirectory = _customPreferencesTextBox.Text;

            IWin32Window owner = _workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            // With no window service the dialog gets a zero handle and so has no owner.
            if (dlg.ShowDialog(owner == null ? IntPtr.Zero : owner.Handle))
            {
                // The path is replaced only when the dialog is confirmed; the assignment fires
                // TextChanged and its status change.
                _customPreferencesTextBox.Text = dlg.FileName;
            }

        }
    }
}
