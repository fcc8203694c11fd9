/*
 * A settings dialog that shows a single DataLocationPage for the given application and saves the
 * application's settings when PersistData runs. On load it sets the title, adds the page with the
 * ArchiveMode flag given at construction, and selects it as tab 0.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace BraneRix.UI.Forms.Settings
{
    public partial class ManageDataLocationsDialog : SettingsDialogVertical
    {
        private readonly IApplication _application;

        public ManageDataLocationsDialog(IApplication application, bool archiveMode)
        {
            InitializeComponent();

            _application = application;
            ArchiveMode = archiveMode;
        }

        public bool ArchiveMode { get; private set; }

        protected override void PersistData()
        {
            _application.Settings.SaveSettings();
        }

        private void ManageDataLocationsDialog_Load(object sender, EventArgs e)
        {
            // A null application leaves the dialog with no page and its designer title.
            if (_application == null) return;

            Text = Strings.ManageDataLocations;

            AddPage(new DataLocationPage(_application, ArchiveMode));

            // Index 0 is the only page added here.
            SetActiveTab(0);
        }
    }
}
