/*
 * Builds the tabbed options dialog. The constructor records which tab to open and widens the form
 * for some cultures. Load reads the user's settings once and hands the same SettingsProperties
 * object to each page that takes one, and PersistData saves that object on OK. Plugin option pages
 * are placed after the built-in pages and before the advanced page.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Settings;
using System.Globalization;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// ConfigurationDialog for ToolsOptions.
    /// </summary>
    public class ToolsOptionsDialog : SettingsDialogVertical
    {
        private SettingsProperties _applicationSettingsProperties;
        private IWorkspace _workspace;
        /// <summary>
        /// Stays 0, which opens the general page, unless the constructor received a boxed int.
        /// </summary>
        private int _activeTab;

        /// <summary>
        /// Creates new ToolsOptionsDialog instance.
        /// </summary>
        public ToolsOptionsDialog(IWorkspace workspace, object pageIdx)
        {
            _workspace = workspace;

            this.Load += new System.EventHandler(ToolsOptionsDialog_Load);

            // Process parameters for options page to show
            if ((null != pageIdx) &&                
                (true == (pageIdx is int)))
            {
                _activeTab = Convert.ToInt32(pageIdx);
            }
            // for italian, french and German, we need to make the dialog slightly wider
            if( CultureInfo.CurrentUICulture.Name.Contains( "de" )
                || CultureInfo.CurrentUICulture.Name.Contains( "fr" )
                || CultureInfo.CurrentUICulture.Name.Contains( "it" ) )
            {
                this.Width = this.Width + 50;
            }
            else if( CultureInfo.CurrentUICulture.Name.Contains( "es" ) )
            {
                this.Width = this.Width + 100;
            }
        }

        private void ToolsOptionsDialog_Load(object sender, EventArgs e)
        {
            // With no workspace no pages are added and _applicationSettingsProperties stays null.
            if (_workspace != null)
            {
                Text = BraneRix.CommonStrings.Strings.ToolOptionsDialogCaption;
                _applicationSettingsProperties = SettingsPropertiesManager.Load("Settings", Lorvitor.ComponentModel.Constants.Settings.UserName);
                AddPage(new GeneralPage(_workspace.Application, _applicationSettingsProperties));
                AddPage(new UserAndCompanyPage(_workspace, _applicationSettingsProperties));
                AddPage(new AutomationPage(_workspace, _applicationSettingsProperties));
                AddPage(new PatientCustomPropertiesSettingsPage(_workspace, _applicationSettingsProperties));
                AddPage(new AnalysisPage(_workspace, _applicationSettingsProperties));
                AddPage(new BioCalibrationPage(_workspace.Application.BioCalibrationManager));
                AddPage(new DeviceSettingsPage(_workspace.Application, _applicationSettingsProperties));
                AddPage(new DataExchangePage(_workspace.Application, _applicationSettingsProperties));
                // Add plugin options pages. If pages fail to be created, we still want to add all other option pages
                // so we wrap the process in try catch block
				
                IPlugin[] plugins = _workspace.Application.Plugins.FindByType(PluginType.Options);
                // Each plugin gets its own try, so a plugin that throws is skipped without
                // stopping the rest; a control that is not a SettingsPage is discarded.
                foreach (IPlugin plugin in plugins)
                {
                    try
                    {
                        if (plugin is OptionsPlugin)
                        {
                            OptionsPlugin op = plugin as OptionsPlugin;
                            System.Windows.Forms.Control control = op.CreateUI(_workspace.Application, _applicationSettingsProperties);
                            if (control is SettingsPage)
                            {
                                AddPage((SettingsPage)control);
                            }
                        }
                    }
                    catch { }
                }
                AddPage(new AdvancedPage(_workspace, _applicationSettingsProperties));
                // The index counts pages in the order they were added: 0 is GeneralPage and 7 is
                // DataExchangePage, while each plugin page shifts AdvancedPage's index by one.
                SetActiveTab(_activeTab);
            }
        }

        /// <summary>
        /// Press "OK" button.
        /// </summary>
        protected override void PersistData()
        {
            // Saves the settings object that Load loaded and passed to the pages.
            SettingsPropertiesManager.Save(_applicationSettingsProperties);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolsOptionsDialog));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "ToolsOptionsDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
