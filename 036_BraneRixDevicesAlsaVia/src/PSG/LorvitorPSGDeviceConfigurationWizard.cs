/*
 * Runs the setup wizard for the workspace's current device. It builds one DeviceUIContext, loads
 * the template already stored on the device into it, and hands the context to every page: the
 * data-exchange page when needed, then template selection, scheduling and subject pages. Finish
 * works in two phases. The first confirms overwriting a study not yet downloaded and then swaps
 * all pages for a single ConfigureDevicePage. The second finishes normally, and closing after that
 * point stores the template XML in the application settings.
 */
using System;
using System.Windows.Forms;
using System.Text;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Extensions;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.PSG
{
    public class LorvitorPSGDeviceConfigurationWizard : WizardDialog
    {
        private readonly DeviceUIContext _context;

        private IDevice _device;
        
        private ConfigureDevicePage _page;

        public LorvitorPSGDeviceConfigurationWizard(IWorkspace workspace, ISubjectInfo subjectInfo)            
        {
            Width = 660;
            Height = 580;
            Text = Strings.LorvitorA1_ConfigurationWizard;

            var dataExchange = InitializeDataExchange(workspace);

            _context = new DeviceUIContext(workspace.CurrentDevice, workspace, dataExchange);
            _context.SubjectInfo = subjectInfo ?? new SubjectInfo();
            // The setter runs LoadConfiguration and UpdateUIForDevice, so the context holds the
            // device's template before the pages are built.
            Device = workspace.CurrentDevice; // important to set this again
            _context.DeviceID = (Device != null) ? Device.ID : string.Empty;
            _context.Properties["ShowHookupCard"] = false;
            _context.Properties["OnlySupportLithiumBatteries"] = true;

            // The data-exchange page appears only when a data exchange exists and no subject is
            // set yet, and then only when StrictDataExchange is on (true by default) or subjects
            // are scheduled.
            bool strictDataExchange = workspace.Application.Settings.GetBoolValue("StrictDataExchange", true);
            if (dataExchange != null
                && _context.SubjectInfo.IsNullOrEmpty())
            {
                if(strictDataExchange
                    || dataExchange.ScheduledSubjects.Length > 0)
                {
                    Wizard.AddWizardPage(new DataExchangeWizardPage(_context));
                }
            }

            Wizard.AddWizardPage(new LorvitorPSGTempalteSelectionPage(_context));
            Wizard.AddWizardPage(new ScheduleRecordingWizardPage(_context));
            Wizard.AddWizardPage(new SubjectInfoWizardPage(_context));
        }

        /// <summary>
        /// Prepares the application's data-exchange input when one exists and returns it, which may
        /// be null.
        /// </summary>
        private IDataExchange InitializeDataExchange(IWorkspace workspace)
        {
            if(workspace != null
                && workspace.Application.DataExchange != null)
            {
                workspace.Application.DataExchange.InitializeInput();
            }

            return workspace.Application.DataExchange;
        }

        #region override

        protected override int HelpID
        {
            get
            {
                return 1040;
            }
        }

        public ISubjectInfo SubjectInfo
        {
            get
            {
                return _context.SubjectInfo;
            }
            set
            {
                // A null value keeps the current subject; any other value is stored as the result
                // of value.Clone().
                if (value != null)
                    _context.SubjectInfo = value.Clone();
            }
        }

        public RecordingTemplate RecordingTemplate
        {
            get
            {
                return _context.RecordingTemplate;
            }
        }

        public IDevice Device
        {
            get
            {
                return _device;
            }
            set
            {
                // Order matters here. The context gets the device before LoadConfiguration reads
                // its ID and properties. UpdateUIForDevice then marks the loaded template as
                // coming from the device.
                _device = value;
                _context.Device = _device;
                LoadConfiguration();
                UpdateUIForDevice(RecordingTemplate);
            }
        }

        #endregion

        private void UpdateUIForDevice(RecordingTemplate template)
        {
            if (template != null)
            {
                template.IsFromDevice = true;
            }
            _context.RecordingTemplate = template;
        }

        /// <summary>
        /// Reads TEMPLATE.XML as UTF-8 and parses it; if parsing yields null, SetupParser converts
        /// SETUP.INI using the device ID and type. Early returns for a missing file or empty text
        /// leave the context's template unchanged. Any exception, including one from a device that
        /// is not an IDownloadDevice, is swallowed, and the template reached so far, possibly null,
        /// is stored.
        /// </summary>
        private void LoadConfiguration()
        {
            if (_device == null)
                return;

            RecordingTemplate tmpTemplate = null;

            try
            {
                IDownloadDevice dlDevice = _device as IDownloadDevice;
                IDeviceStream stream = dlDevice.GetFileStream("TEMPLATE.XML");
                if (stream == null)
                    return;
                byte[] bytes = new byte[stream.Length];
                // One Read call fills the buffer, and only the bytes it reports are decoded.
                int bytesRead = stream.Read(bytes, 0, bytes.Length);
                stream.Close();
                string templateXML = Encoding.UTF8.GetString(bytes, 0, bytesRead);
                bytes = null; // done with this
                if (string.IsNullOrEmpty(templateXML))
                    return;
                tmpTemplate = RecordingTemplate.FromXml(templateXML);

                if (tmpTemplate == null)
                {
                    stream = dlDevice.GetFileStream("SETUP.INI");
                    if (stream == null)
                        return;
                    bytes = new byte[stream.Length];
                    bytesRead = stream.Read(bytes, 0, bytes.Length);
                    string setupXML = Encoding.UTF8.GetString(bytes, 0, bytesRead);
                    if (string.IsNullOrEmpty(setupXML))
                        return;
                    SetupParser parser = new SetupParser();
                    tmpTemplate = parser.ToTemplate(setupXML, _context.Device.ID, _context.Device.Properties.GetString("DeviceInfo:Type", ""));
                }
            }
            catch { }

            if (tmpTemplate != null)
                tmpTemplate.IsFromDevice = true;
            _context.RecordingTemplate = tmpTemplate;
        }

        protected override void OnFinish()
        {
            // A null _page marks the first finish; once the configure page exists, Finish passes
            // straight to the base.
            if (_page == null)
            {
                if (_context.Workspace.CurrentDevice is IDownloadDevice)
                {
                    IDownloadDevice dldevice = _context.Workspace.CurrentDevice as IDownloadDevice;
                    // A Ready device whose recording is missing from the library's main group
                    // holds a study not yet downloaded, so the user must agree to overwrite it;
                    // answering No keeps the wizard open.
                    if (dldevice.Status == DownloadStatus.Ready
                        && !HasStudyBeenDownloaded(dldevice))
                    {
                        if (MessageBox.Show(
                           this,
                           Strings.TheDeviceContainsAStudy,
                           Strings.OverrideExistingStudy,
                           MessageBoxButtons.YesNo)
                                != System.Windows.Forms.DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }

                base.OnFinish();

                // The template's Language property is set from the application language before the
                // configure page is built around the context.
                _context.RecordingTemplate.Properties["Language"] = AppUtilities.GetMainLanguageID(_context.Workspace.Application.Language);
                _page = new ConfigureDevicePage(_context.Workspace.Application.RecordingIndexer, _context.Workspace.Application.DeviceManager, _device, _context);
                Wizard.RemoveWizardPages();
                Wizard.AddWizardPage(_page);
                Wizard.ActivatePage(_page);
                Height -= 60;                
            }
            else
            {
                base.OnFinish();
            }
        }

        /// <summary>
        /// True only for a Ready device whose RecordingID is found in the recording indexer's main
        /// group.
        /// </summary>
        private bool HasStudyBeenDownloaded(IDownloadDevice dldevice)
        {
            if(dldevice.Status == DownloadStatus.Ready
                && _context != null
                && _context.Workspace != null
                && IsEntryInLibrary(dldevice.RecordingID))
            {
                return true;
            }

            return false;
        }

        private bool IsEntryInLibrary(string recID)
        {
            return _context.Workspace.Application.RecordingIndexer.FindEntry(recID, _context.Workspace.Application.RecordingIndexer.MainGroup) != null;
        }

        protected override void OnClose()
        {
            // The template is saved as XML under DeviceRecordingTemplate only once the configure
            // page exists, with errors ignored; before that point base.OnClose is not called here.
            if (_page != null)
            {
                try
                {
                    _context.Workspace.Application.Settings.SetStringValue("DeviceRecordingTemplate", _context.RecordingTemplate.ToXML());
                }
                catch { }
                base.OnClose();
            }
        }
    }

}
