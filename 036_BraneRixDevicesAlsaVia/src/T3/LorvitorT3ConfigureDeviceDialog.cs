/*
 * Hosts the wizard that collects a recording setup for the workspace's current device and then
 * swaps in ConfigureDevicePage to write it. The constructor builds a shared DeviceUIContext, loads
 * any template already on the device through the Device setter, and queues the selection, schedule
 * and subject pages. A data exchange page is added first when no subject was passed in. The first
 * OnFinish asks before overwriting a study not yet in the library, then replaces all pages with
 * the configuration page; the next OnFinish finishes normally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Extensions;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.T3
{
    public partial class LorvitorT3ConfigureDeviceDialog : WizardDialog
    {
        private IDevice _device;
        private DeviceUIContext _context;
        /// <summary>
        /// Null until the first successful OnFinish; its value picks which OnFinish branch runs and
        /// whether OnClose does anything.
        /// </summary>
        private ConfigureDevicePage _page;

        public LorvitorT3ConfigureDeviceDialog(IWorkspace workspace, ISubjectInfo subjectInfo, bool scheduledPatient)
        {
            InitializeComponent();
            // Data exchange is prepared first so the context is built with it.
            IDataExchange dataExchange = InitializeDataExchange(workspace);

            _context = new DeviceUIContext(workspace.CurrentDevice, workspace, dataExchange);
            _context.SubjectInfo = subjectInfo ?? new SubjectInfo();
            // Read by ConfigureDevicePage after a successful write to show the hookup instructions
            // link.
            _context.Properties["ShowHookupCard"] = true;
            _context.DeviceID = "TelmeTec.T3Device";

            // Goes through the setter so LoadConfiguration fills the context's template from the
            // device.
            Device = workspace.CurrentDevice;

            // Defaults to true when the setting is absent.
            bool strictDataExchange = workspace.Application.Settings.GetBoolValue("StrictDataExchange", true);

            //Only show data exchange screen is there is inforamtion available
            if (dataExchange != null && subjectInfo.IsNullOrEmpty())
            {
                // With strict mode off, the page appears only if at least one scheduled subject
                // exists; with it on, it appears even when the list is empty.
                if (strictDataExchange || dataExchange.ScheduledSubjects.Length > 0)
                {
                    Wizard.AddWizardPage(new DataExchangeWizardPage(_context));
                }
            }
            Wizard.AddWizardPage(new LorvitorT3TemplateSelectionPage(_context));
            Wizard.AddWizardPage(new ScheduleRecordingWizardPage(_context));
            Wizard.AddWizardPage(new SubjectInfoWizardPage(_context));
        }

        /// <summary>
        /// InitializeInput runs only when the application has data exchange; the result may be
        /// null.
        /// </summary>
        private IDataExchange InitializeDataExchange(IWorkspace workspace)
        {
            if(workspace != null && workspace.Application.DataExchange != null)
                workspace.Application.DataExchange.InitializeInput();
            return workspace.Application.DataExchange;
        }

        protected override int HelpID
        {
            get
            {
                return 1040;
            }
        }

        public ISubjectInfo SubjectInfo
        {
            get { return _context.SubjectInfo; }
            // Null is ignored, and a clone is stored rather than the caller's object.
            set { if (value != null) _context.SubjectInfo = value.Clone(); }
        }

        public RecordingTemplate RecordingTemplate
        {
            get { return _context.RecordingTemplate; }
        }

        /// <summary>
        /// Each set reloads the template from the new device.
        /// </summary>
        public IDevice Device
        {
            get { return _device; }
            set
            {
                _device = value;
                _context.Device = _device;
                LoadConfiguration();
            }
        }

        private void LoadConfiguration()
        {
            // With no device the current template is left untouched.
            if (_device == null) return;

            RecordingTemplate template = null;

            // First, try the new format
            try
            {
                // A device without a Path property throws here, which the catch below turns into a
                // null template.
                string path = _device.Properties["Path"].ToString();
                if (!String.IsNullOrEmpty(path))
                {
                    string templatePath = Path.Combine(path, "TEMPLATE.XML");
                    if (File.Exists(templatePath))
                    {
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.Load(templatePath);
                        template = RecordingTemplate.FromXml(doc.DocumentElement.OuterXml);
                    }

                    // SETUP.INI is parsed only when TEMPLATE.XML is missing or produced nothing,
                    // using the device ID and its DeviceInfo:Type.
                    if (template == null)
                    {
                        string setupPath = Path.Combine(path, "SETUP.INI");
                        if (File.Exists(setupPath))
                        {
                            string setup = File.ReadAllText(setupPath);
                            SetupParser parser = new SetupParser();
                            template = parser.ToTemplate(setup, _context.Device.ID, _context.Device.Properties.GetString("DeviceInfo:Type", ""));
                        }
                    }
                }
            }
            catch { }

            if (template != null)
            {
                // Marks a template read from the device.
                template.IsFromDevice = true;
            }

            // Assigned even when null, replacing any template loaded from an earlier device.
            _context.RecordingTemplate = template;
        }

        protected override void OnFinish()
        {
            if(_page == null )
            {
                // Определим если мы перегружаем файлы на устройстве в WORK состоянии
                if (_context.Workspace.CurrentDevice!=null && _context.Workspace.CurrentDevice is IDownloadDevice)
                {
                    var dldevice = _context.Workspace.CurrentDevice as IDownloadDevice;
                    // Warns only when the device is in WORK state and its recording is not found
                    // in the library; any answer but Yes leaves the wizard on its current page.
                    if (dldevice.Status == DownloadStatus.WORK && !HasStudyBeenDownloaded(dldevice))
                    {
                        if (
                        MessageBox.Show(this, Strings.TheDeviceContainsAStudy, Strings.OverrideExistingStudy,
                                        MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }
                    }    
                }
               
                base.OnFinish();
                // The language is stored before the page is created, so the worker's SETUP.INI and
                // TEMPLATE.XML include it.
                _context.RecordingTemplate.Properties["Language"] = _context.Workspace.Application.Language.GetMainLanguageID();
                _page = new ConfigureDevicePage(_context.Workspace.Application.RecordingIndexer, _context.Workspace.Application.DeviceManager, _device, _context );
                // All input pages are removed and the configuration page is shown alone; the
                // dialog is then 60 pixels shorter.
                Wizard.RemoveWizardPages();
                Wizard.AddWizardPage(_page);
                Wizard.ActivatePage(_page);
                this.Height -= 60;
            }
            else
            {
                // Second finish, after the configuration page has run.
                base.OnFinish();
            }
        }
/// <summary>
/// Определим, что на устройстве лежит законченное исследование и оно так же находится и в библиотеке.
/// </summary>
/// <param name="dldevice"></param>
/// <returns></returns>
    private bool HasStudyBeenDownloaded (IDownloadDevice dldevice)
    {
        // True only for a device in WORK state whose recording ID is found in the library.
        var recID = dldevice.RecordingID;
        if (dldevice.Status == DownloadStatus.WORK &&
                        _context != null &&
                        _context.Workspace != null
             &&         
                        IsEntryInLibrary(recID)
                        )
        return true;
        else return false;
    }

    private bool IsEntryInLibrary (string recID)
    {
        // Searches only the indexer's main group; a null result means the recording is not in the
        // library.
        if (_context.Workspace.Application.RecordingIndexer.FindEntry(recID,
                                                                                                          _context.
                                                                                                        Workspace.
                                                                                                      Application.
                                                                                                RecordingIndexer.MainGroup) == null) return false;
        else
            return true;
     

    }
    

        protected override void OnClose()
        {
            // base.OnClose runs only once the configuration page exists; before that, closing does
            // nothing here.
            if (_page != null)
            {
                try
                {
                    // The last template is saved as a setting; failures are ignored so closing
                    // still proceeds.
                    _context.Workspace.Application.Settings.SetStringValue("DeviceRecordingTemplate", _context.RecordingTemplate.ToXML());
                }
                catch { }
                base.OnClose();
            }
        }
    }
}
