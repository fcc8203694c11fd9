/*
 * Builds a wizard dialog that sets up a download device for an unattended recording, with the
 * dialog, its pages and the configuration step sharing one DeviceUIContext. The constructor reads
 * the device's current template into that context, from TEMPLATE.XML or else SETUP.INI, and then
 * adds the pages, optionally starting with a data exchange page. The first Finish may ask before
 * overwriting an undownloaded study, then replaces all pages with a ConfigureDevicePage that
 * writes to the device and ejects it when done. The second Finish closes the dialog. Close,
 * cancel, form closing and device reboot all run ClearResourcesInternal.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using QuadeZo.QuadeZo;
using QuadeZo.QuadeZo.Common;
using Lorvitor.SystemUI;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Common;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Devices.AlsaVia.A1
{
    /// <summary>
    /// Configures all A-1 devices
    /// </summary>
    public class LorvitorPSGDeviceConfigurationWizard : WizardDialog
    {
        private readonly IWorkspace _workspace;

        private readonly DeviceUIContext _context;

        private readonly IDownloadDevice _downloadDevice;

        private static ILog _logger = LogManager.GetLogger(typeof(LorvitorPSGDeviceConfigurationWizard));

        /// <summary>
        /// True while ConfigureDevicePage is shown; it switches OnFinish between its two phases and
        /// makes OnFormClosing keep the form open.
        /// </summary>
        private bool _confirmationVisible;

        /// <summary>
        /// Its token goes to the recording type page, and ClearResourcesInternal cancels it when
        /// the dialog ends.
        /// </summary>
        private readonly CancellationTokenSource _cancelPairingTokenSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="LorvitorPSGDeviceConfigurationWizard"/> class.
        /// </summary>
        public LorvitorPSGDeviceConfigurationWizard(IWorkspace workspace, ISubjectInfo subjectInfo, IDevice device)
        {
            _workspace = workspace;
            Width = 660;
            Height = 600;

            // Null when the device is not an IDownloadDevice; LoadConfiguration then throws inside
            // its try, and the catch leaves the template null.
            _downloadDevice = device as IDownloadDevice;
            LorvitorDownloadDevice lorvitorDownloadDevice = device as LorvitorDownloadDevice;

            // Only Lorvitor download devices raise DeviceRebooted. ClearResourcesInternal removes this
            // handler again.
            if (lorvitorDownloadDevice != null)
                lorvitorDownloadDevice.DeviceRebooted += DownloadDeviceOnDeviceRebooted;

            Text = Strings.LorvitorA1_Configuration;

            // Initialize variables that control the use of the wizard.
            var exchange = InitializeDataExchange(workspace);
            // The context must exist before LoadConfiguration, which reads _context.Workspace and
            // writes _context.RecordingTemplate.
            _context = new DeviceUIContext(workspace, exchange, LorvitorDeviceUtilities.GetVersionFromDevice(workspace.SelectedDownloadDeviceInfo));
            _context.SubjectInfo = subjectInfo ?? new SubjectInfo();
            // InitializeTemplate reads the template back through RecordingTemplate, so it has to
            // run after LoadConfiguration.
            LoadConfiguration();
            InitializeTemplate();

            _context.DeviceID = workspace.SelectedDownloadDeviceInfo == null ? string.Empty : workspace.SelectedDownloadDeviceInfo.Id;
            _context.Properties["ShowHookupCard"] = false;
            _context.Properties["OnlySupportLithiumBatteries"] = true;

            // A missing StrictDataExchange setting counts as true.
            bool strictMode = workspace.Application.Settings.GetBoolValue("StrictDataExchange", true);

            // The data exchange page is added only when an exchange exists and no subject was
            // supplied, and either strict mode is on or subjects are scheduled; for example,
            // strict off with zero scheduled subjects skips it.
            if (exchange != null && _context.SubjectInfo.IsNullOrEmpty() && (strictMode || exchange.ScheduledSubjects.Length > 0))
                Wizard.AddWizardPage(new DataExchangeWizardPage(_context.AppSettings, _context.RecordingIndexer.CustomFields, _context));

            _cancelPairingTokenSource = new CancellationTokenSource();

            Wizard.AddWizardPage(new LorvitorAmbulatoryRecordingTypeSelectionPage(_context, RecordingTypeEnum.Unattended, _downloadDevice, _cancelPairingTokenSource.Token, false));
            Wizard.AddWizardPage(new ScheduleRecordingWizardPage(_context));
            Wizard.AddWizardPage(new SubjectInfoWizardPage(_context, workspace.SelectedDownloadDeviceInfo));
        }

        private IDataExchange InitializeDataExchange(IWorkspace workspace)
        {
            // InitializeInput runs only when an exchange exists; without one the method returns
            // null.
            if (workspace != null && workspace.Application.DataExchange != null)
                workspace.Application.DataExchange.InitializeInput();

            return workspace?.Application?.DataExchange;
        }

        /// <summary>
        /// Gets the recording template.
        /// </summary>
        /// <value>
        /// The recording template.
        /// </value>
        public RecordingTemplate RecordingTemplate
        {
            get => _context.RecordingTemplate;
        }

        /// <summary>
        /// Marks whatever template the context holds as read from the device; a null template is
        /// stored back as null.
        /// </summary>
        private void InitializeTemplate()
        {
            RecordingTemplate template = RecordingTemplate;

            if (template != null)
                template.IsFromDevice = true;

            _context.RecordingTemplate = template;
        }

        /// <summary>
        /// Tries TEMPLATE.XML first and parses SETUP.INI with the device id only when the XML
        /// yields no template. A missing stream or empty text returns early and leaves
        /// _context.RecordingTemplate unchanged, while any exception ends with a null template
        /// being stored.
        /// </summary>
        private void LoadConfiguration()
        {
            RecordingTemplate template = null;

            try
            {
                // Read Template.
                IDeviceStream stream = _downloadDevice.GetFileStream("TEMPLATE.XML");

                if (stream == null)
                    return;

                byte[] buffer = new byte[stream.Length];
                // A single Read call is made, and only the n bytes it reports are decoded.
                int n = stream.Read(buffer, 0, buffer.Length);
                stream.Close();
                string xml = System.Text.Encoding.UTF8.GetString(buffer, 0, n);
                buffer = null;

                if (string.IsNullOrEmpty(xml))
                    return;

                template = RecordingTemplate.FromXml(xml);

                if (template == null)
                {
                    // Read SETUP.INI.
                    stream = _downloadDevice.GetFileStream("SETUP.INI");

                    if (stream == null)
                        return;

                    buffer = new byte[stream.Length];
                    n = stream.Read(buffer, 0, buffer.Length);
                    stream.Close();

                    string setupTxt = System.Text.Encoding.UTF8.GetString(buffer, 0, n);

                    if (string.IsNullOrEmpty(setupTxt))
                        return;

                    template = new SetupParser().ToTemplate(setupTxt, _context.Workspace.SelectedDownloadDeviceInfo.Id);
                }
            }
            catch
            {
            }

            if (template != null)
                template.IsFromDevice = true;

            _context.RecordingTemplate = template;
        }

        protected override void OnFinish()
        {
            // First phase: confirm, apply the pages, then switch to the configuration page.
            if (_confirmationVisible == false)
            {
                if (DeviceUiUtilities.DeviceContainsUndownloadedStudy(_downloadDevice, _context?.RecordingIndexer))
                {
                    // Restores the normal cursor so the user can answer the overwrite prompt.
                    WaitCursor.Unset();
                    DialogResult confirmResult = MessageBoxEx.Show(Strings.TheDeviceContainsAStudy, Strings.OverwriteExistingStudy, MessageBoxButtons.YesNo);

                    if (confirmResult != DialogResult.Yes)
                        return;
                }

                // If Apply fails, the wizard stays on its current pages and the flag stays false.
                if (!Apply())
                    return;

                _context.RecordingTemplate.Properties["Language"] = AppUtilities.GetMainLanguageID(_context.Language);
                // This is where we close and download all files to the device.
                ConfigureDevicePage page = new ConfigureDevicePage(_downloadDevice, _context);
                page.ConfigurationCompleted += OnConfigurationCompleted;
                // All earlier pages are removed, so the configuration page becomes the only one
                // left.
                Wizard.RemoveWizardPages();
                Wizard.AddWizardPage(page);
                Wizard.ActivatePage(page);
                // The dialog shrinks by 60 pixels for the configuration page.
                Height -= 60;
                _confirmationVisible = true;
            }
            else
            {
                // Second phase: the flag is cleared before base.OnFinish so that OnFormClosing no
                // longer cancels the close.
                _confirmationVisible = false;
                base.OnFinish();
            }
        }

        /// <summary>
        /// Ejects the device once configuration completes; a failure is logged and not rethrown.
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
        /// Clears resources first, which also unhooks this handler, then shows the reboot message
        /// owned by this form and disposes the form.
        /// </summary>
        private void DownloadDeviceOnDeviceRebooted(object sender, DeviceRebootedEventArgs e)
        {
            _logger.Debug(e.Message);
            ClearResourcesInternal();
            MessageBox.Show(this, e.Message, Strings.DeviceWasRebootedTitle, MessageBoxButtons.OK);
            base.Dispose();
        }

        protected override void OnClose()
        {
            try
            {
                // Saves the template XML under DeviceRecordingTemplate; any exception, including
                // one from a null template, is ignored so the close continues.
                _context.AppSettings.SetStringValue("DeviceRecordingTemplate", _context.RecordingTemplate.ToXML());
            }
            catch
            {
            }

            ClearResourcesInternal();
            base.OnClose();
        }

        public override void OnCancel()
        {
            ClearResourcesInternal();
            base.OnCancel();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && _confirmationVisible)
            {
                // If the confirmation dialog is not closed by finish it will just stay open
                // This allows you to see what it's doing so close the dialog and
                // then cancel the forms closing event handler and release our resources.
                e.Cancel = true;
                return;
            }

            ClearResourcesInternal();

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Close, cancel and form closing can each call this; cancelling an already cancelled
        /// source and removing a handler that is not attached have no effect, and CurrentDevice is
        /// simply set to null again.
        /// </summary>
        private void ClearResourcesInternal()
        {
            _cancelPairingTokenSource?.Cancel();

            if (_downloadDevice is LorvitorDownloadDevice lorvitorDownloadDevice)
                lorvitorDownloadDevice.DeviceRebooted -= DownloadDeviceOnDeviceRebooted;

            _workspace.CurrentDevice = null;
        }
    }
}
