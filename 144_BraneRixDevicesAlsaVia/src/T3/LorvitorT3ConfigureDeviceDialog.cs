/*
 * Drives a wizard that configures a Lorvitor T3 download device for a new recording. The
 * constructor builds a DeviceUIContext that every page shares and loads a recording template from
 * files in the device's folder. It then adds the optional data-exchange page and the
 * recording-type, scheduling and subject pages. The first Finish replaces all pages with a single
 * configure page, and the second Finish closes the dialog. Cancel, closing and a device reboot all
 * go through ClearResourcesInternal, which cancels pairing, unsubscribes from the reboot event and
 * clears the workspace's current device.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using log4net;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using QuadeZo.QuadeZo.Common;
using Lorvitor.SystemUI;

using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.T3
{
    public class LorvitorT3ConfigureDeviceDialog : WizardDialog
    {
        private readonly IWorkspace _workspace;
        private readonly DeviceUIContext _context;
        private readonly IDownloadDevice _downloadDevice;
        private readonly DeviceInformation _selectedDeviceInformation;
        /// <summary>
        /// Set once the configure page has replaced the wizard pages; OnFinish and OnFormClosing
        /// use it to tell the first Finish from the second.
        /// </summary>
        private bool _confirmationVisible;
        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorT3ConfigureDeviceDialog));
        /// <summary>
        /// Its token goes to the recording-type page; cancelling it in ClearResourcesInternal stops
        /// pairing when the dialog goes away.
        /// </summary>
        private readonly CancellationTokenSource _cancelPairingTokenSource;
        private IContainer components;
        
        public LorvitorT3ConfigureDeviceDialog(IWorkspace workspace, ISubjectInfo subjectInfo, IDevice device)
        {
            _workspace = workspace;
            InitializeComponent();
            // Set after InitializeComponent so it takes the place of any height applied from
            // resources.
            Height = 600;

            _selectedDeviceInformation = workspace.SelectedDownloadDeviceInfo;
            _downloadDevice = device as IDownloadDevice;
            // Only the concrete LorvitorDownloadDevice exposes DeviceRebooted;
            // ClearResourcesInternal removes this handler again.
            if (_downloadDevice is LorvitorDownloadDevice downloadDevice)
            {
                downloadDevice.DeviceRebooted += DownloadDeviceOnDeviceRebooted;  
            }

            Text = Strings.LorvitorT3_Configuration;

            IDataExchange dataExchange = InitializeDataExchange(workspace);
            _context = new DeviceUIContext(workspace, dataExchange, LorvitorDeviceUtilities.GetVersionFromDevice(_selectedDeviceInformation))
            {
                SubjectInfo = subjectInfo ?? new BraneRix.DataEngine.SubjectInfo(),
                DeviceID = device.TypeID
            };

            _context.Properties["ShowHookupCard"] = true;

            // Runs after _context exists because it stores the loaded template there.
            LoadConfiguration();

            bool strictDataExchange = workspace.Application.Settings.GetBoolValue("StrictDataExchange", true);
            // The data-exchange page is added only when there is a data exchange and no subject
            // was passed in, and either the StrictDataExchange setting (default true) is on or
            // subjects are scheduled.
            if (dataExchange != null && subjectInfo.IsNullOrEmpty() && (strictDataExchange || dataExchange.ScheduledSubjects.Length > 0))
            {
                Wizard.AddWizardPage(new DataExchangeWizardPage(_context.AppSettings, _context.RecordingIndexer.CustomFields, _context));
            }

            bool isSilvertopHardware = IsSilvertopHardware(device);
            _cancelPairingTokenSource = new CancellationTokenSource();
            Wizard.AddWizardPage(new Common.LorvitorAmbulatoryRecordingTypeSelectionPage(_context, RecordingTypeEnum.Diagnostic, _downloadDevice, _cancelPairingTokenSource.Token, isSilvertopHardware));
            Wizard.AddWizardPage(new BraneRix.UI.Forms.Controls.ScheduleRecordingWizardPage(_context));
            
            Wizard.AddWizardPage(new Common.SubjectInfoWizardPage(_context, _selectedDeviceInformation));
        }

        /// <summary>
        /// True when the DigitalBoard:Version property starts with "1." after leading spaces are
        /// trimmed: " 1.4" gives true, while "10.2" and a missing property give false.
        /// </summary>
        private static bool IsSilvertopHardware(IDevice device)
        {
            return device.Properties.ValueExists("DigitalBoard:Version") && device.Properties["DigitalBoard:Version"].ToString().TrimStart().StartsWith("1.");
        }

        /// <summary>
        /// Sealed so the assignment in the constructor cannot reach a further override.
        /// </summary>
        public sealed override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        private static IDataExchange InitializeDataExchange(IWorkspace workspace)
        {
            if (workspace == null)
            {
                return null;
            }

            // Input is initialized only when the application has a data exchange; that same
            // instance, possibly null, is returned.
            workspace.Application.DataExchange?.InitializeInput();

            return workspace.Application.DataExchange;
        }

        /// <summary>
        /// TEMPLATE.XML in the device folder takes priority, and SETUP.INI is parsed only when it
        /// yields no template. Any exception is logged and the template built so far is kept. The
        /// context's template is replaced even when the result is null.
        /// </summary>
        private void LoadConfiguration()
        {
            if (_selectedDeviceInformation != null)
            {
                RecordingTemplate template = null;
                try
                {
                    var path = _selectedDeviceInformation.Properties["Path"].ToString();
                    if (!string.IsNullOrEmpty(path))
                    {
                        var filename = Path.Combine(path, "TEMPLATE.XML");
                        if (File.Exists(filename))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(filename);
                            if (doc.DocumentElement!=null)
                            {
                                template = RecordingTemplate.FromXml(doc.DocumentElement.OuterXml);
                            }
                        }
                        if (template==null)
                        {
                            var setupFilename = Path.Combine(path, "SETUP.INI");
                            if (File.Exists(setupFilename))
                            {
                                var content = File.ReadAllText(setupFilename);
                                template = (new BraneRix.DataEngine.DeviceSupport.SetupParser().ToTemplate(content, _selectedDeviceInformation.Id));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Error loading configuration", ex);
                }
                if (template!=null)
                {
                    // Marks that the template came from the files on the device.
                    template.IsFromDevice = true;
                }
                _context.RecordingTemplate = template;
            }
        }

        /// <summary>
        /// On the first call, it asks before overwriting a study still on the device, applies the
        /// pages and stamps the language. It then replaces every page with a ConfigureDevicePage
        /// and sets _confirmationVisible. On the second call, it clears the flag and lets the base
        /// finish, which OnFormClosing then allows.
        /// </summary>
        protected override void OnFinish()
        {
            if (!_confirmationVisible)
            {
                if (Common.DeviceUiUtilities.DeviceContainsUndownloadedStudy(_downloadDevice, _context?.RecordingIndexer))
                {
                    // Cleared so a normal cursor shows while the user answers the prompt.
                    WaitCursor.Unset();
                    if (MessageBoxEx.Show(Strings.TheDeviceContainsAStudy, Strings.OverwriteExistingStudy, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // If Apply returns false, the wizard stays as it is and the flag stays unset.
                if (!Apply())
                {
                    return;
                }

                _context.RecordingTemplate.Properties["Language"] = AppUtilities.GetMainLanguageID(_context.Language);

                var configurePage = new Common.ConfigureDevicePage(_downloadDevice, _context);
                configurePage.ConfigurationCompleted += OnConfigurationCompleted;
                Wizard.RemoveWizardPages();
                Wizard.AddWizardPage(configurePage);
                Wizard.ActivatePage(configurePage);
                _confirmationVisible = true;
            }
            else
            {
                _confirmationVisible = false;
                base.OnFinish();
            }
        }

        /// <summary>
        /// Ejects the device once configuration completes; failures are only logged, so they don't
        /// escape the event handler.
        /// </summary>
        private void OnConfigurationCompleted(object sender, EventArgs e)
        {
            try
            {
                _workspace?.EjectDevice(true);
            }
            catch (Exception ex)
            {
                _logger.Error("Error ejecting device,", ex);
            }
        }

        /// <summary>
        /// Releases resources before the modal message so pairing stops at once, then disposes the
        /// dialog.
        /// </summary>
        private void DownloadDeviceOnDeviceRebooted(object sender, DeviceRebootedEventArgs e)
        {
            _logger.Debug(e.Message);
            ClearResourcesInternal();
            MessageBox.Show(this, e.Message, Strings.DeviceWasRebootedTitle, MessageBoxButtons.OK);
            Dispose();
        }

        protected override void OnClose()
        {
            try
            {
                // Stores the current template as XML in the DeviceRecordingTemplate setting; any
                // failure, a null template included, is logged and closing continues.
                _context.AppSettings.SetStringValue("DeviceRecordingTemplate", _context.RecordingTemplate.ToXML());
            }
            catch (Exception ex)
            {
                _logger.Error("Error closing,", ex);
            }
            base.OnClose();
        }

        public override void OnCancel()
        {
            ClearResourcesInternal();
            base.OnCancel();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // While the configure page is showing, an OK result does not close the form; only the
            // second Finish, which clears the flag first, gets past this check.
            if (DialogResult == DialogResult.OK && _confirmationVisible)
            {
                e.Cancel = true;
                return;
            }

            ClearResourcesInternal();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Can run more than once, such as cancel followed by form closing; a second cancel and a
        /// second unsubscribe have no further effect.
        /// </summary>
        private void ClearResourcesInternal()
        {
            _cancelPairingTokenSource?.Cancel();

            if (_downloadDevice is LorvitorDownloadDevice downloadDevice)
            {
                downloadDevice.DeviceRebooted -= DownloadDeviceOnDeviceRebooted;
            }

            _workspace.CurrentDevice = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvitorT3ConfigureDeviceDialog));
            SuspendLayout();
            // 
            // LorvitorT3ConfigureDeviceDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "LorvitorT3ConfigureDeviceDialog";
            ResumeLayout(false);
        }
    }
}
