/*
 * An application sheet that builds the settings dialog as tab pages and saves their changes.
 * CreateUI loads the user's settings properties into one shared object that several pages and
 * plugins edit. It adds the tabs and subscribes to PersistData, whose handler saves that same
 * object and then reloads and ends the application settings update. In any cloud mode other than
 * None, several local pages and all options plugins are left out. The advanced page receives
 * ExportAuditLog, which writes the audit table to a file through the audit logger's database
 * appender connection string.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using BraneRix.UI.Forms.Settings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net.Appender;
using Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;

namespace BraneRix.SignalSheets.Settings
{
    public class SettingsSheet : AppSheet
    {
        #region Member Vars

        private readonly IWorkspace _workspace;
        /// <summary>
        /// Optional page ID taken from the constructor's data, used to choose which tab is selected
        /// when the UI is built.
        /// </summary>
        private readonly string _activepageID;
        private SettingsProperties _applicationSettingsProperties;

        #endregion

        #region Public Methods

        public SettingsSheet(IWorkspace workspace, object data = null)
            : base(workspace, Lorvitor.CommonStrings.Strings.SettingsCaption + @"...")
        {
            SheetTabColor = Color.Wheat;
            _workspace = workspace;
            // Data that is not a string gives null here, which later selects the first tab.
            _activepageID = data as String;
        }

        public override ISheetPlugin Plugin
        {
            get
            {
                return new SettingsSheetPlugin();
            }
        }
        public override SheetModel GetModel()
        {
            return null;
        }

        public override void Closing()
        {
        }

        public override Image TabImage
        {
            get
            {
                return Images.Settings;
            }
        }

        public override Control CreateUI()
        {
            // Reloaded on each CreateUI call. The pages and the save handler share this one
            // instance, so page edits reach SettingsPropertiesManager.Save.
            _applicationSettingsProperties = SettingsPropertiesManager.Load("Settings", Constants.Settings.UserName);

            var settingsSheetControl = new SettingsSheetControl {Sheet = this, Dock = DockStyle.Fill};
            Control = settingsSheetControl;
            settingsSheetControl.PersistData += control_PersistData;

            // Without a workspace, the control is returned with no pages and no tab selected.
            if (Workspace == null)
                return settingsSheetControl;
            
            settingsSheetControl.AddPage(new GeneralPage(Workspace.Application, _applicationSettingsProperties));
            
            // Any mode other than None skips the user and company, patient custom properties,
            // mapping, device and data exchange pages.
            if (Constants.Settings.CloudMode == Mode.CloudMode.None)
                settingsSheetControl.AddPage(new UserAndCompanyPage(Workspace, _applicationSettingsProperties));
            
            if (Constants.Settings.CloudMode == Mode.CloudMode.None)
                settingsSheetControl.AddPage(new PatientCustomPropertiesSettingsPage(Workspace, _applicationSettingsProperties));
            
            settingsSheetControl.AddPage(new AnalysisPage(Workspace, _applicationSettingsProperties));
            settingsSheetControl.AddPage(new BioCalibrationPage(Workspace.Application.BioCalibrationManager));
            settingsSheetControl.AddPage(new EventManagerPage(Workspace.Application));
            settingsSheetControl.AddPage(new SignalManagerPage(Workspace.Application));
            
            if (Constants.Settings.CloudMode == Mode.CloudMode.None)
                settingsSheetControl.AddPage(new MappingEditor(Workspace, _applicationSettingsProperties));
            
            if (Constants.Settings.CloudMode == Mode.CloudMode.None)
                settingsSheetControl.AddPage(new DeviceSettingsPage(Workspace.Application, _applicationSettingsProperties));
            
            if (Constants.Settings.CloudMode == Mode.CloudMode.None)
                settingsSheetControl.AddPage(new DataExchangePage(Workspace.Application, _applicationSettingsProperties));

            // The report parameters page is sorted together with the plugin pages instead of
            // keeping a fixed place.
            var optionsPlugins = new List<SettingsPage>()
            {
                new ReportParametersPage(Workspace.Application)
            };

            // Outside mode None, no plugins are queried, so only the report parameters page goes
            // through the sort.
            var plugins = Constants.Settings.CloudMode == Mode.CloudMode.None ? Workspace.Application.Plugins.FindByType(PluginType.OptionsPlugin) : new IPlugin[0];
            foreach (IPlugin plugin in plugins)
            {
                // A plugin that is not an OptionsPlugin, returns something other than a
                // SettingsPage, or throws while building its UI is skipped, and the remaining
                // plugins are still processed.
                try
                {
                    var tabPlugin = plugin as OptionsPlugin;
                    if (tabPlugin == null)
                        continue;

                    SettingsPage page = tabPlugin.CreateUI(Workspace.Application, _applicationSettingsProperties) as SettingsPage;
                    if (page != null)
                    {
                        optionsPlugins.Add(page);
                    }
                }
// ReSharper disable EmptyGeneralCatchClause
                catch { }
// ReSharper restore EmptyGeneralCatchClause
            }

            // Ordinal comparison orders by character code, so upper-case headings come before
            // lower-case ones: "Zoom" sorts before "alerts".
            optionsPlugins.Sort((a,b) => string.Compare(a.Heading, b.Heading, StringComparison.Ordinal));
            foreach (SettingsPage op in optionsPlugins)
            {
                settingsSheetControl.AddPage(op);

            }

            // Added after the sorted pages, so when present it is the last tab.
            if (Constants.Settings.CloudMode == Mode.CloudMode.None)
                settingsSheetControl.AddPage(new AdvancedPage(Workspace, _applicationSettingsProperties) { ExportAuditLogTask = ExportAuditLog });

            // A non-empty ID is passed to SetActiveTabFromID unchanged, and nothing here falls
            // back to the first tab.
            if (string.IsNullOrEmpty(_activepageID))
            {
                settingsSheetControl.SetActiveTab(0);
            }
            else
            {
                settingsSheetControl.SetActiveTabFromID(_activepageID);
            }

            return settingsSheetControl;
        }

        private void ExportAuditLog(string exportFileName)
        {
            // The header line is written first, then one line per row from TableRows.
            // StreamWriter(path) creates the file or overwrites an existing one.
            AuditLoggerSettingsProvider logger = new AuditLoggerSettingsProvider(DiscoverAuditLogConnectionString());
            using (StreamWriter file = new StreamWriter(exportFileName))
            {
                string csvHead = logger.HeaderRow();
                file.WriteLine(csvHead);

                IEnumerable<string> rows = logger.TableRows();

                foreach(string row in rows)
                {
                    file.WriteLine(row);
                }
                file.Close();
            }

        }

        private string DiscoverAuditLogConnectionString()
        {
            // Takes the first AdoNetAppender among all appenders of the repository that the
            // AuditLogger logger belongs to. If there is none, null is returned.
            var al = LogManager.GetLogger("AuditLogger");
            var logger = al.Logger;
            var app = logger.Repository.GetAppenders();
            AdoNetAppender aal = null;
            foreach (var a in app)
            {
                if (a is AdoNetAppender)
                {
                    aal = a as AdoNetAppender;
                    break;
                }
            }

            return aal?.ConnectionString;
        }

        private void control_PersistData(object sender, EventArgs e)
        {
            // The finally block resets the cursor even if saving or reloading throws; the
            // exception still reaches the caller.
            WaitCursor.Set();
            try
            {
                //Save Custom Settings
                SettingsPropertiesManager.Save(_applicationSettingsProperties);
                //Restore common settings (CC-3949)
                _workspace.Application.Settings.RestoreSettings();

                _workspace.Application.Settings.EndUpdate();
            }
            finally
            {
                WaitCursor.Unset();
            }
        }

        public override bool IsLoaded
        {
            get { return true; }
        }

        public override int GroupCategory
        {
            get
            {
                return 1000;
            }
        }
    }

    #endregion
}
