/*
 * Upgrades the firmware of a networked C1 device, or soft-resets it, from a dialog. Both startup
 * modes run the same click path and differ only in the texts they show and in whether the
 * constructor first asks the device for its version. On click, the embedded firmware zip is
 * written to a temp file and the matching firmware entry is extracted beside it. A background
 * worker then streams that entry to the device, while a second worker polls the device once per
 * second until it reports the expected version, an upload error is flagged, or a deadline passes.
 * The two workers share state through _uploadStatus, _startTime and _endTime, and a one-second UI
 * timer moves the progress bar (maximum 150) forward between the fixed checkpoints 10, 20 and 70.
 */
using log4net;
using Lorvitor.CommonStrings;
using QuadeZo.QuadeZo.C1;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.Devices.AlsaVia.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.C1
{
    public partial class LorvitorC1UpgradeFirmwareDialog : BraneRix.UI.Core.DeviceManagementBaseDialog
    {
        #region Private Fields

        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorvitorC1UpgradeFirmwareDialog));
        /// <summary>
        /// Sets only the first deadline. Once the upload is reported done, the poller moves the
        /// deadline to three minutes from that moment.
        /// </summary>
        private const double RestartTimeout = 3.0; // in minutes            
        private readonly string _c1Serial;
        private readonly Uri _c1Uri;
        private readonly string _c1Password;
        /// <summary>
        /// Created in the constructor but not started. The click handler enables it, and it adds
        /// one step to the progress bar per tick.
        /// </summary>
        private readonly Timer _progressTimer;
        /// <summary>
        /// Written by the upload worker's DoWork and read in its RunWorkerCompleted, because the
        /// result is not passed through the event arguments.
        /// </summary>
        private ReturnCode _uploadReturnCode;
        /// <summary>
        /// Written on the UI thread by the upload completion (UploadDone or Error) and on a worker
        /// thread by the restart poller (RestartDone or Timeout). The poller reads it every second.
        /// </summary>
        private UploadStatus _uploadStatus;
        /// <summary>
        /// Null until the poller first sees UploadDone. It then holds the moment when status
        /// queries may begin.
        /// </summary>
        private DateTime? _startTime;
        private DateTime? _endTime;
        /// <summary>
        /// Both temp paths stay null or empty when their step never ran or failed. DeleteTempFile
        /// tolerates that when the dialog closes.
        /// </summary>
        private string _fwFile;
        private string _tempZipFile;
        private readonly StartupMode _startupMode;
        /// <summary>
        /// Becomes true only in the restart completion, after the device reported the expected
        /// version, in either startup mode.
        /// </summary>
        private bool _firmwareUpgraded = false;

        #endregion Private Fields

        #region Public Enums

        public enum StartupMode
        {
            UpgradeFirmware = 1,
            SoftReset = 2
        }

        #endregion Public Enums

        #region Private Enums

        /// <summary>
        /// Moves from NotUploaded to UploadDone or Error after the upload, then to RestartDone or
        /// Timeout in the poller.
        /// </summary>
        private enum UploadStatus
        {
            NotUploaded,
            UploadDone,
            Error,
            Timeout,
            RestartDone
        }

        #endregion Private Enums

        #region Public Constructors

        public LorvitorC1UpgradeFirmwareDialog(string c1Serial, Uri c1Uri, string c1Password, StartupMode startupMode)
        {
            _c1Serial = c1Serial;
            _c1Uri = c1Uri;
            _c1Password = c1Password;
            _startupMode = startupMode;
            // Must run before any control is touched below.
            InitializeComponent();
            this._progressTimer = new Timer()
            {
                Interval = (int)TimeSpan.FromSeconds(1.0).TotalMilliseconds
            };

            this.ProgressBar.Visible = false;            
            Text = _startupMode == StartupMode.UpgradeFirmware
                ? Strings.UpgradeC1Firmware
                : Strings.SoftResetC1;
            this.UpgradeFirmwareButton.Text = _startupMode == StartupMode.UpgradeFirmware
                ? Strings.UpgradeFirmware
                : Strings.SoftReset;
            this.SubHeaderText = _startupMode == StartupMode.UpgradeFirmware
                ? Strings.UpgradeFirmware
                : Strings.SoftReset;

            this._latestFirmwarePanel.Visible = false;

            // Soft reset never queries the device here. In upgrade mode, CheckFirmwareUpgraded
            // makes a synchronous device call while the dialog is being built, and if the reported
            // version already matches, the button is disabled and the latest-firmware panel is
            // shown.
            if(_startupMode == StartupMode.SoftReset)
            {
                this.SetStatusText(Strings.SoftResetDefinition);
                return;
            }            
            else if(this.CheckFirmwareUpgraded())
            {
                this.SetStatusText(Strings.TheC1HasTheLatestFirmwareInstalled);
                this.UpgradeFirmwareButton.Enabled = false;
            }
            else
            {
                this.SetStatusText(Strings.C1FirmwareUpgradeDefinition);
            }
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Copies the embedded zip bytes to a new temp path ending in ".zip". Returns that path at
        /// checkpoint 10, or shows the error and returns null.
        /// </summary>
        private string GetResourceFile()
        {
            this.SetStatusText(Strings.Extracting_firmware___);

            var zipFile = Path.GetTempFileName() + ".zip";
            using (var fsDest = new FileStream(zipFile, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                try
                {
                    var buffer = Resources.C1_NOXPRG_1_4_0_324;
                    fsDest.Write(buffer, 0, buffer.Length);

                    this.ProgressBar.Value = 10;
                    this.ProgressBar.Update();

                    return zipFile;
                }
                catch (Exception x)
                {
                    this.SetErrorText(Strings.Failed_to_extract_firmware, x);
                    return null;
                }
                finally
                {
                    fsDest?.Close();
                }
            }
        }

        /// <summary>
        /// Scans the archive entries in order and extracts the first one that matches. Returns its
        /// path at checkpoint 20, or shows the error and returns null.
        /// </summary>
        private string UnZipFile(string zipFilePath)
        {
            this.SetStatusText(Strings.Unzipping_firmware____);

            try
            {
                using (FileStream zipStream = new FileStream(zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Read))
                    {
                        foreach (var entry in archive.Entries)
                        {
                            // Only the first non-directory entry named lorvitor-c1-*.lorvitor
                            // (case-insensitive) is used. If no entry matches, the
                            // FileNotFoundException below turns into a shown error and a null
                            // result.
                            if (!entry.FullName.EndsWith("/") &&
                                entry.Name.StartsWith("lorvitor-c1-", StringComparison.CurrentCultureIgnoreCase) &&
                                entry.Name.EndsWith(".lorvitor", StringComparison.CurrentCultureIgnoreCase))
                            {
                                var result = UnZipFile(entry, zipFilePath);
                                this.ProgressBar.Value = 20;
                                this.ProgressBar.Update();

                                return result;
                            }
                        }
                    }
                }

                throw new System.IO.FileNotFoundException();
            }
            catch (Exception x)
            {
                this.SetErrorText(Strings.Failed_to_unzip_firmware, x);
                return null;
            }
        }

        /// <summary>
        /// Writes the entry into the zip's own directory under its bare file name, without any
        /// folder part. FileMode.Create overwrites a file already there.
        /// </summary>
        private static string UnZipFile(ZipArchiveEntry zipEntry, string zipFilePath)
        {
            var filePath = Path.Combine(Path.GetDirectoryName(zipFilePath), zipEntry.Name);
            using (FileStream writer = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (Stream reader = zipEntry.Open())
                {
                    reader.CopyTo(writer);
                }
            }

            return filePath;
        }

        /// <summary>
        /// Null, empty or already-deleted paths are ignored, so it can be called for steps that
        /// never ran.
        /// </summary>
        private void DeleteTempFile(string file)
        {
            if (file.HasContent() && File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Returns before the upload finishes. True means only that the worker was started; the
        /// outcome arrives later in RunWorkerCompleted as _uploadStatus, which WaitForRestart
        /// watches.
        /// </summary>
        private bool UploadFirmwareAsync(string fxFile)
        {
            try
            {
                this.SetStatusText(Strings.PleaseWaitWritingUpdateFileToDevice);

                var backgroundWorker = new BackgroundWorker();
                // Runs on a pool thread, so it opens its own connection and reads the file without
                // touching controls.
                backgroundWorker.DoWork += (ss, ee) =>
                {                    
                    using (System.IO.FileStream fs = System.IO.File.OpenRead(fxFile))
                    {
                        var communication = new C1NetworkCommunication(this._c1Uri, this._c1Serial, this._c1Password);
                        this._uploadReturnCode = communication.Upgrade(fs);                        
                    }
                };
                // BackgroundWorker raises this on the thread that started it, here the UI thread,
                // so controls are updated directly.
                backgroundWorker.RunWorkerCompleted += (ss, ee) =>
                {
                    // An exception from opening the file or from Upgrade arrives here. Setting
                    // Error makes the poller stop without reporting a timeout.
                    if (ee.Error != null)
                    {
                        SetErrorText(Strings.Error_while_uploading_image, ee.Error);
                        _logger.Error("Problem encountered while uploading firmware to C1", ee.Error);
                        this._uploadStatus = UploadStatus.Error;
                        this.CancelBtn.Enabled = true;
                        return;
                    }

                    // Both Normal and ResendImage count as an accepted image, jump the bar to 70
                    // and release the poller to start checking the device.
                    if (this._uploadReturnCode == ReturnCode.Normal || this._uploadReturnCode == ReturnCode.ResendImage)
                    {
                        this.ProgressBar.Value = 70;
                        this.ProgressBar.Update();
                        this.SetStatusText(
                            Strings.Image_upload_done_ + Environment.NewLine +
                            Strings.Do_not_unplug_the_C1_device_during_the_upgrade_process___60_seconds__ + Environment.NewLine +
                            Strings.Verify_that_upgrade_is_applied_by_observing_that_LED_alternates_green_amber__once_upgrade_is_complete_green_LED_will_blink_);
                        this._uploadStatus = UploadStatus.UploadDone;
                    }
                    else
                    {                        
                        // Any other return code shows a mode-specific message followed by the
                        // code's name.
                        string errorMessageFirst = _startupMode == StartupMode.UpgradeFirmware ? Strings.Error_while_uploading_firmware_to_C1 : Strings.ErrorWhileResettingC1;
                        this.SetErrorText(errorMessageFirst, Strings.Return_code__ + this._uploadReturnCode.ToString());
                        _logger.Error(errorMessageFirst);                        
                        this._uploadStatus = UploadStatus.Error;
                    }

                    //Now, when the firmware/restart has been made, the user may close the window
                    this.CancelBtn.Enabled = true;
                };
                backgroundWorker.RunWorkerAsync();

                return true;
            }
            catch (Exception ex)
            {
                SetErrorText(Strings.Error_while_uploading_image, ex);
                _logger.Error("Problem encountered while uploading firmware to C1", ex);
                return false;
            }
        }

        /// <summary>
        /// Starts right after the upload worker, so it runs alongside the upload. If the upload is
        /// not reported done before the first three-minute deadline, the status becomes Timeout.
        /// Example: the upload finishes 90 s in, the deadline moves from 3:00 to 4:30, and device
        /// checks begin about 2 s later, once per second.
        /// </summary>
        private void WaitForRestart()
        {
            this._endTime = DateTime.Now.AddMinutes(RestartTimeout);
            var waitForRestart = new BackgroundWorker();

            waitForRestart.DoWork += (sender, e) =>
            {
                while (DateTime.Now < _endTime)
                {
                    if (this._uploadStatus == UploadStatus.Error)
                    {
                        return;
                    }

                    if (this._uploadStatus == UploadStatus.UploadDone)
                    {
                        if (_startTime == null)
                        {
                            this._startTime = DateTime.Now.AddSeconds(2);
                            this._endTime = DateTime.Now.AddMinutes(3);
                        }
                        else if (DateTime.Now > _startTime)
                        {
                            // Queries the device on this worker thread. The panel change inside it
                            // is marshalled to the UI thread.
                            if (CheckFirmwareUpgraded())
                            {
                                this._uploadStatus = UploadStatus.RestartDone;                                
                                this.HideProgressBar();
                                return;
                            }
                        }
                    }

                    // Sets the polling interval for both the wait before the upload and the device
                    // checks after it.
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                }

                // Reached only when the deadline passes, whatever the status was, including
                // NotUploaded or UploadDone.
                this._uploadStatus = UploadStatus.Timeout;
            };

            waitForRestart.RunWorkerCompleted += (sender, e) =>
            {
                // The timer stops in every case. For Error, neither branch runs, so the message
                // set by the upload completion stays.
                _progressTimer.Stop();

                if (_uploadStatus == UploadStatus.RestartDone)
                {                    
                    // Fills the bar at once, whatever value the timer had reached.
                    this.ProgressBar.Value = this.ProgressBar.Maximum;

                    string success = _startupMode == StartupMode.UpgradeFirmware ? Strings.Firmware_sucessfully_upgraded : Strings.C1SuccessfullyReset;
                    this.SetStatusText(success);
                    this.ShowLatestFirmware();

                    this._firmwareUpgraded = true;

                    _logger.Info($"C1 firmware upgraded successfully to version {LorvitorDeviceConstants.Versions.AvailableC1Firmware}");
                }
                else if (_uploadStatus == UploadStatus.Timeout)
                {                    
                    SetErrorText(Strings.The_C1_has_not_restarted_normally, Strings.Verify_that_upgrade_is_applied_by_observing_that_LED_alternates_green_amber__once_upgrade_is_complete_green_LED_will_blink_);
                    _logger.Warn($"The C1 did not respond within timeout after restarting after firmware update");
                }
            };

            waitForRestart.RunWorkerAsync();
        }

        /// <summary>
        /// Called from the poller thread, so the change is posted to the UI thread when needed.
        /// </summary>
        private void HideProgressBar()
        {
            MethodInvoker inv = delegate
            {
                this.ProgressBar.Visible = false;
            };
            if (this.ProgressBar.InvokeRequired)
            {
                this.BeginInvoke(inv);
            }
            else
            {
                inv();
            }
        }

        /// <summary>
        /// Called from the constructor on the UI thread and from the poller on a worker thread. A
        /// null status or null version counts as not upgraded, and a match also shows the
        /// latest-firmware panel.
        /// </summary>
        private bool CheckFirmwareUpgraded()
        {
            var communication = new C1NetworkCommunication(this._c1Uri, this._c1Serial, this._c1Password);
            var status = communication.GetC1Status();
            var upgraded = status != null && status.FirmwareVersion != null && status.FirmwareVersion == LorvitorDeviceConstants.Versions.AvailableC1Firmware;            
            if(upgraded)
                this.ShowLatestFirmware();

            return upgraded;
        }

        /// <summary>
        /// Called from both threads. Checking ProgressBar stands in for the whole form because all
        /// of its controls share the UI thread.
        /// </summary>
        private void ShowLatestFirmware()
        {
            MethodInvoker inv = delegate
            {
                this._latestFirmwarePanel.Visible = true;
                this.LatestFirmwareImage.Visible = true;
                this.LatestFirmwareLabel.Visible = true;
            };
            if (this.ProgressBar.InvokeRequired)
            {
                this.BeginInvoke(inv);
            }
            else
            {                
                inv();
            }
        }

        private void SetErrorText(string message, Exception exception)
        {
            this.SetErrorText(message, exception.Message);
        }

        /// <summary>
        /// Shows the message, a space, two line breaks, and then the detail.
        /// </summary>
        private void SetErrorText(string message, string detail)
        {
            this.StatusLabel.Text = $"{message} {Environment.NewLine}{Environment.NewLine}{detail}";
        }

        private void SetStatusText(string message)
        {
            this.StatusLabel.Text = message;
        }

        /// <summary>
        /// Each step runs only if the previous one returned a path. A failed step has already shown
        /// its error, so this handler only logs the failure and stops.
        /// </summary>
        private void UpgradeFirmwareButton_Click(object sender, EventArgs e)
        {
            this._progressTimer.Enabled = true;
            this._progressTimer.Tick += this._progressTimer_Tick;

            this.SetStatusText(string.Empty);
            this.ProgressBar.Visible = true;
            this.UpgradeFirmwareButton.Enabled = false;
            this.CancelBtn.Enabled = false;
            // Runs on the UI thread, so extraction blocks the dialog until it finishes.
            this._tempZipFile = GetResourceFile();
            if (this._tempZipFile.IsNullOrWhiteSpace())
            {
                _logger.Error($"C1 firmware file version {LorvitorDeviceConstants.Versions.AvailableC1Firmware} not available in resources");
                return;
            }
            this._fwFile = this.UnZipFile(this._tempZipFile);
            if (this._fwFile.IsNullOrWhiteSpace())
            {
                this.DeleteTempFile(this._tempZipFile);
                _logger.Error($"C1 firmware file version {LorvitorDeviceConstants.Versions.AvailableC1Firmware} not valid - corrupted or damaged zip");
                return;
            }

            _logger.Info($"Starting upgrade of C1 firmware to version {LorvitorDeviceConstants.Versions.AvailableC1Firmware}");

            if (this.UploadFirmwareAsync(this._fwFile))
            {
                _logger.Info("C1 firmware upgraded - waiting for restart");
                WaitForRestart();
            }
        }

        /// <summary>
        /// Adds one per second until 150, then stops. The checkpoints jump the value forward, so
        /// after 70 the bar fills in about 80 s unless RestartDone sets the maximum first.
        /// </summary>
        private void _progressTimer_Tick(object sender, EventArgs e)
        {
            MethodInvoker inv = delegate
            {
                if (this.ProgressBar.Value < this.ProgressBar.Maximum)
                {
                    this.ProgressBar.Value = this.ProgressBar.Value + 1;
                }
                else
                {
                    this._progressTimer.Stop();
                }
            };
            if (this.ProgressBar.InvokeRequired)
            {
                this.BeginInvoke(inv);
            }
            else
            {
                inv();
            }
        }

        /// <summary>
        /// Removes both the zip and the extracted firmware file, whichever exist.
        /// </summary>
        private void LorvitorC1UpgradeFirmwareDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            DeleteTempFile(this._tempZipFile);
            DeleteTempFile(this._fwFile);
            // OK is returned only after the installed version was confirmed. Any other outcome
            // gives Cancel.
            this.DialogResult = this._firmwareUpgraded ? DialogResult.OK : DialogResult.Cancel;
        }

        #endregion Private Methods
    }
}
