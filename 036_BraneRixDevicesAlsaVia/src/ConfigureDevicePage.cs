/*
 * Writes a recording setup to the device on a background thread and then shows whether it worked.
 * Activating the page starts the BackgroundWorker. Its DoWork handler builds SETUP.INI,
 * TEMPLATE.XML, a patient info file, zipped attachments and finally COMMAND.NCF in a temp folder,
 * copying each to the device's config area. An exception sets Cancel, and the completed handler
 * reads that to show failure or success. Both outcomes set _workDone, so IsValid lets the wizard
 * move on, and OnApply ejects the device only after a success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.Globalization;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.FileFormat;
using BraneRix.Devices.AlsaVia.Properties;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.Devices.AlsaVia
{
    public partial class ConfigureDevicePage : WizardPage
    {
        /// <summary>
        /// Shared wizard context; the worker reads the template, subject and configuration version
        /// from it, and writes a new recording ID and a fresh subject back into it.
        /// </summary>
        private readonly DeviceUIContext _context;
        private readonly IDevice _device;
        private readonly IDeviceManager _deviceManager;
        /// <summary>
        /// Set true when the worker completes, whether it failed or not; IsValid returns it.
        /// </summary>
        private bool _workDone;
        /// <summary>
        /// True only after a failed run; OnApply checks it so a failed device is not ejected.
        /// </summary>
        private bool _error;

        /// <summary>
        /// The device is stored as IDevice, but the worker casts it to IDownloadDevice; a device
        /// without that interface fails the cast and is reported as a failed configuration.
        /// </summary>
        public ConfigureDevicePage(IRecordingIndexer indexer, IDeviceManager deviceManager, IDevice device, DeviceUIContext context)
        {
            _deviceManager = deviceManager;
            _context = context;
            _device = device;
            InitializeComponent();
            // Set after InitializeComponent so it overrides the size applied from resources.
            _configureProgressBar.Height = 20;
        }

        /// <summary>
        /// Tick handler for the 25 ms timer wired up in InitializeComponent.
        /// </summary>
        private void OnProgressTimerTick(object sender, EventArgs e)
        {
            _configureProgressBar.PerformStep();
        }

        /// <summary>
        /// Stays false until the worker has finished, so the wizard cannot move past this page
        /// mid-write.
        /// </summary>
        public override bool IsValid
        {
            get { return _workDone; }
        }

        /// <summary>
        /// Constant false: the page never offers cancel while the device is being written.
        /// </summary>
        public override bool CanCancel
        {
            get { return false; }
        }

        public override void OnSetActive()
        {
            ShowDescriptionTitle();
            // Handlers are detached before they are added, so activating the page again does not
            // attach them a second time.
            _backgroundWorker.DoWork -= OnWorkerDoWork;
            _backgroundWorker.RunWorkerCompleted -= OnWorkerCompleted;
            _backgroundWorker.DoWork += OnWorkerDoWork;
            _backgroundWorker.RunWorkerCompleted += OnWorkerCompleted;
            // RunWorkerAsync throws if the worker is already running, so it is only started when
            // idle; activating the page again after a finished run starts a second write.
            if (!_backgroundWorker.IsBusy)
            {
                _backgroundWorker.RunWorkerAsync();
            }
        }

        public override void OnApply()
        {
            // Ejection needs a finished, error-free run with the box checked; on success the box
            // is hidden but keeps its checked state, which defaults to true.
            if (_workDone && !_error && _ejectDevice.Checked && _device != null)
            {
                // The handler comes from the workspace as a service; if none is registered,
                // nothing is ejected.
                IDeviceUIHandler handler = ((IServiceProvider)_context.Workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
                if (handler != null)
                {
                    handler.EjectDevice(_context.Workspace);
                }
            }
        }


        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            StreamWriter stream = null;
            try
            {
                // Gives the worker thread the application's UI language, since it does not inherit
                // the culture set on the UI thread.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(AppUtilities.GetLanguageID());
                
                // Throws InvalidCastException for a device that cannot download, which the outer
                // catch turns into a failed run.
                IDownloadDevice downloadDev = (IDownloadDevice)_device;

                string tempPath = PathInfo.CreateTempPath();
                if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);

                Guid guid = Guid.NewGuid();
                // The new ID is placed in the template before it is serialized, so SETUP.INI and
                // TEMPLATE.XML both carry it.
                _context.RecordingTemplate.RecordingID = guid.ToString();
                string setupPath = Path.Combine(tempPath, "SETUP.INI");
                string templatePath = Path.Combine(tempPath, "TEMPLATE.XML");

                SetupParser parser = new SetupParser();
                string setup = parser.FromTemplate(_context.RecordingTemplate, _context.ConfigurationVersion);
                // An empty setup text aborts the whole run as a failure before anything is copied
                // to the device.
                if (string.IsNullOrEmpty(setup))
                {
                    throw new ArgumentException("Invalid recording template.");
                }

                File.WriteAllText(setupPath, setup, Encoding.ASCII);
                File.WriteAllText(templatePath, _context.RecordingTemplate.ToXML());

                string pinfPath = string.Empty;
                // Errors while writing patient info are swallowed, so a missing subject does not
                // stop configuration.
                try
                {
                    // Version 3 and above use PATINF.NPF; versions 1 and 2 use PatientInfo.npf,
                    // and the copy below picks the device name by the same test.
                    if (_context.ConfigurationVersion > 2)
                    {
                        pinfPath = Path.Combine(tempPath, "PATINF.NPF");
                    }
                    else
                    {
                        pinfPath = Path.Combine(tempPath, "PatientInfo.npf");
                    }
                    File.WriteAllText(pinfPath, LorvitorPatientInfo.ToEncryptedString(_context.SubjectInfo));
                }
                catch { }

                // Existing study files on the device are removed before any new configuration file
                // is copied.
                downloadDev.DeleteStudyFilesOnDevice();
                downloadDev.CopyFileToConfig(setupPath, "SETUP.INI", false);
                downloadDev.CopyFileToConfig(templatePath, "TEMPLATE.XML", false);

                if (!String.IsNullOrEmpty(pinfPath))
                {
                    downloadDev.CopyFileToConfig(pinfPath, _context.ConfigurationVersion > 2 ? "PATINF.NPF" : "PatientInfo.npf", false);
                }
                // Only version exactly 3 gets the extra configuration files; version 4 would skip
                // them even though it uses PATINF.NPF.
                if (_context.ConfigurationVersion == 3)
                {
                    LorvitorDeviceUtilities.CopyConfigurationFilesToDevice(_context.Workspace, downloadDev);
                }
                CopyAttachedFiles(_context.RecordingTemplate.Files, tempPath, downloadDev);

                // The command file is sent last, after every other file is on the device.
                SendCommand(tempPath, downloadDev);

                //Cleanup tempdir
                Directory.Delete(tempPath, true);
                // Runs only on success; a failure jumps to the catch and leaves the workspace
                // subject and the temp folder as they were.
                _context.Workspace.SubjectInfo = new SubjectInfo();
                e.Cancel = false;
            }
            catch (Exception)
            {
                // The exception itself is dropped; only the cancelled flag reaches
                // OnWorkerCompleted.
                e.Cancel = true;
            }
            finally
            {
                if (stream != null)
                {
                    try
                    {
                        stream.Close();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Packs all attachments into one flat FILES.ZIP keyed by file name. An empty list writes
        /// nothing, and any failure while building the zip is passed on without copying it.
        /// </summary>
        private static void CopyAttachedFiles(FileTemplates files, string tempPath, IDownloadDevice device)
        {
            if (files.Count == 0) return;

            ZipOutputStream zipStream = null;
            string zipPath = Path.Combine(tempPath, "FILES.ZIP");
            try
            {
                // CreateNew throws if FILES.ZIP already exists in the temp folder, and the catch
                // passes that on to the caller.
                FileStream fsOut = new FileStream(zipPath, FileMode.CreateNew, FileAccess.ReadWrite);
                // The zip is built on a temp file, and IsStreamOwner makes closing zipStream also
                // close fsOut.
                zipStream = new ZipOutputStream(fsOut);
                Crc32 crc = new Crc32();
                // Level 9 is the strongest deflate setting.
                zipStream.SetLevel(9);
                zipStream.Password = "ZIP_PASSWORD_PLACEHOLDER";
                zipStream.IsStreamOwner = true;

                foreach (FileTemplate fileTemplate in files)
                {
                    FileInfo fileInfo = new FileInfo(fileTemplate.Path);
                    // Entries are named by file name only, so two attachments with the same name
                    // in different folders get the same entry name.
                    string entryName = Path.GetFileName(fileTemplate.Path);
                    ZipEntry entry = new ZipEntry(entryName);
                    // Date and size are set before PutNextEntry so they are written into the entry
                    // header.
                    entry.DateTime = fileInfo.LastWriteTime;
                    entry.Size = fileInfo.Length;

                    zipStream.PutNextEntry(entry);
                    byte[] readBuffer = new byte[4096];
                    using (FileStream reader = File.OpenRead(fileTemplate.Path))
                    {
                        StreamUtils.Copy(reader, zipStream, readBuffer);
                    }
                    zipStream.CloseEntry();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closing in finally writes the zip's central directory; the copy below runs only
                // after that, and only if no exception was thrown.
                if (zipStream != null) zipStream.Close();
            }
            device.CopyFileToConfig(zipPath, "FILES.ZIP", false);
        }

        private void SendCommand(string tempPath, IDownloadDevice device)
        {
            ConfigCommand command = device.CreateCommand();
            string cmdPath = Path.Combine(tempPath, "COMMAND.NCF");

            // A StartDateTime property of type DateTime, other than MinValue, becomes the
            // scheduled recording start.
            if (_context.RecordingTemplate.Properties.ValueExists("StartDateTime", typeof(DateTime)))
            {
                DateTime startDateTime = (DateTime)_context.RecordingTemplate.Properties["StartDateTime"];
                if (startDateTime != DateTime.MinValue)
                {
                    command.ScheduleRecording = startDateTime;
                }
            }

            if (Constants.Settings.SynchornizeT3Time)
            {
                // The device clock is set to the PC's local time when the setting is on.
                command.DeviceClock = DateTime.Now;
            }

            // Schedules win over StartDateTime because they are assigned later; with both present,
            // the command uses the start of the period enclosing all schedules.
            if (_context.RecordingTemplate.Schedules.ToPeriods().Count > 0)
            {
                Periods pds = (Periods)_context.RecordingTemplate.Schedules.ToPeriods();
                command.ScheduleRecording = pds.Enclosing.From;
            }
            
            File.WriteAllText(cmdPath, command.ToString());
            // This is the only copy in the run that passes true as the last argument.
            device.CopyFileToConfig(cmdPath, "COMMAND.NCF", true);
        }

        /// <summary>
        /// Runs on the UI thread, so it can update controls directly.
        /// </summary>
        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _configureLabel.Visible = false;
            _configureProgressBar.Visible = false;
            // Failure: shows the error image and the troubleshoot button, hides the hookup link,
            // and leaves the eject box visible.
            if (e.Cancelled)
            {
                _workDone = true;
                _error = true;
                _configureResultLabel.Visible = true;
                _configureResultLabel.Text = Strings.DeviceConfigureFailed;
                _configureResultPicture.Visible = true;
                _configureResultPicture.Image = Resources.Error;
                _printHookupInstructions.Visible = false;
                _troubleShootButton.Visible = true;
            }
            else
            {
                _workDone = true;
                _error = false;
                _configureResultLabel.Visible = true;
                _configureResultLabel.Text = Strings.DeviceConfigured;
                _configureResultPicture.Visible = true;
                _configureResultPicture.Image = Resources.successfull;
                _ejectDevice.Visible = false;
                // The T3 dialog sets ShowHookupCard to true; other callers get no link unless they
                // set it.
                _printHookupInstructions.Visible = _context.Properties.GetBool("ShowHookupCard", false);
                _troubleShootButton.Visible = false;
                
                // Data exchange is told a subject was scheduled only on success.
                if (_context.DataExchange != null)
                {
                    _context.DataExchange.SubjectScheduled(_context.SubjectInfo);
                }
            }
            // Lets the wizard re-read IsValid now that _workDone is set.
            RaiseStatusChanged();
        }

        private void OnPrintHookupCard(object sender, EventArgs e)
        {
            AppUtilities.LaunchHookupDocument();
        }

        private void _ejectDevice_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
