/*
 * Wraps a portable recording device, reading its template, recording ID, device model, subject
 * info and file list through the A1PortableDeviceInformation object given at construction, and
 * writing config commands back to it. Download and DownloadAsync set the shared flags and run
 * DownloadThreadMethod, which copies fixed-name files into the recording's storage directory, zips
 * a device log there, then hands the device's data files to RecordingDownloaderVersion3 with
 * GetFileStream as the reader, reporting progress through DownloadStatusChanged. CancelDownload
 * sets downloadCancelled, which the copy loops poll, and forwards the cancel to the downloader
 * while one exists. Periods, log events and device values stay cached until ClearCachedValues
 * refreshes them from the device info. SendCommand writes a command's text to a temporary file and
 * pushes it into the config directory through CopyFileToConfig.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.DataManagement;
using Lorvitor.DeviceFrameworkCore;
using Lorvitor.PortableDevices;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.DataEngine.DeviceSupport.Common;
using DeviceCommand = Lorvitor.ComponentModel.DeviceCommand;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuadeZo.QuadeZo.Common.fx;
using QuadeZo.QuadeZo.Common.os;

namespace QuadeZo.QuadeZo.A1
{
    public sealed class LorvitorA1WPDDownloadableDevice : DeviceBase, IDownloadDevice
    {
        /// <summary>
        /// Raised only through OnDownloadStatusChanged, on whichever thread runs the download,
        /// which for DownloadAsync is the worker thread and not the caller.
        /// </summary>
        public event EventHandler<DownloadEventArgs> DownloadStatusChanged;

        private static readonly ILog Log = LogManager.GetLogger(typeof(LorvitorA1WPDDownloadableDevice));

        /// <summary>
        /// Device model read from wpdDeviceInfo; it is replaced by ClearCachedValues and written
        /// into the property bag each time it changes.
        /// </summary>
        private IniModel a1Config;
        private string recordingID;
        /// <summary>
        /// Reset at the start of each download, set by CancelDownload, and polled after each file
        /// copy and on every pass of CopyFileFromDevice's read loop.
        /// </summary>
        private bool downloadCancelled = false;
        /// <summary>
        /// Only DownloadAsync assigns this, so CancelDownload can join a worker thread only for
        /// asynchronous downloads.
        /// </summary>
        private Thread downloadThread;
        /// <summary>
        /// Lazy cache behind RecordingPeriods; null means not yet computed.
        /// </summary>
        private Periods recordingPeriods;
        /// <summary>
        /// True from the start of Download or DownloadAsync until the finally block of
        /// DownloadThreadMethod; volatile so IsDownloading sees the latest value from other
        /// threads.
        /// </summary>
        private volatile bool downloading;
        /// <summary>
        /// Set from outside through IsMerging; while true, a cancelled or failed download is
        /// reported as Finished with Success instead of Cancelled.
        /// </summary>
        private volatile bool isMerging;
        /// <summary>
        /// Exists only during the conversion step of a download and is set back to null in the
        /// finally block; CancelDownload and DownloadProgressUpdate read it.
        /// </summary>
        private RecordingDownloaderVersion3 downloader;
        private readonly A1PortableDeviceInformation wpdDeviceInfo;
        /// <summary>
        /// A new writer is made for each download from the Recording property.
        /// </summary>
        private RecordingWriter writer;
        /// <summary>
        /// Lazy cache behind EventsFromLog; null until first read, and an empty array is cached
        /// like any other result.
        /// </summary>
        private DeviceEvent[] cachedDeviceEvents;

        /// <summary> Gets or sets the recording. </summary>
        ///
        /// <value> The recording. </value>
        public IRecording Recording { get; set; }

        /// <summary>
        /// Takes its starting values from the portable device information; ClearCachedValues later
        /// re-reads the same five values in the same way.
        /// </summary>
        public LorvitorA1WPDDownloadableDevice(A1PortableDeviceInformation portableDevice)
        {
            wpdDeviceInfo = portableDevice;
            RecordingTemplate = portableDevice.RecordingTemplate;
            recordingID = portableDevice.RecordingID;
            a1Config = portableDevice.DeviceModel;
            SubjectInfo = portableDevice.SubjectInfo;

            // Fills Properties from the device model, which PopulateDeviceInfo later reads back.
            LorvitorDownloadDeviceUtilities.PopulatePropertyBag(Properties, Name, Provider, string.Empty, a1Config);
        }

        public override bool SupportsOnDeviceRecordingTemplate => true;
        public override bool DynamicTemplate => true;
        public override string Name => Strings.LorvitorA1;
        public override string TypeID => "LorvitorA1";
        public override string Serial => wpdDeviceInfo.Serial;
        public override Version Version => new Version(1, 0, 0);
        public override DeviceCategory Category => DeviceCategory.RecordingDevice;

        #region Save Preferences

        /// <summary>
        /// Writes the same values the constructor put into Properties, taken from the current
        /// device model, into the bag being saved.
        /// </summary>
        protected override void OnSaveSettings(PropertyBag properties)
        {
            // Write preferences
            LorvitorDownloadDeviceUtilities.PopulatePropertyBag(properties, Name, Provider, string.Empty, a1Config);
        }

        #endregion

        protected override void OnPopulateDeviceInfo(IDeviceInfo info)
        {
            PopulateDeviceInfo(info as DeviceInfo);
        }

        /// <summary> Removes the one or more values from the cache that need to be read again from the device.
        /// For example, the file list.
        /// </summary>
        public void ClearCachedValues()
        {
            BaseClearCachedValues();
            // Nulling these two makes the next read of RecordingPeriods and EventsFromLog fetch
            // them from the device again.
            recordingPeriods = null;
            cachedDeviceEvents = null;

            RecordingTemplate = null;
            // The values below are read from wpdDeviceInfo only after its ClearCache call, so they
            // reflect the device at this point.
            wpdDeviceInfo.ClearCache();
            RecordingTemplate = wpdDeviceInfo.RecordingTemplate;
            recordingID = wpdDeviceInfo.RecordingID;
            a1Config = wpdDeviceInfo.DeviceModel;
            SubjectInfo = wpdDeviceInfo.SubjectInfo;
            // Rebuilds the property bag from the newly read model so PopulateDeviceInfo sees
            // current values.
            LorvitorDownloadDeviceUtilities.PopulatePropertyBag(Properties, Name, Provider, string.Empty, a1Config);
        }
        
        /// <summary> Copies the file to the filename on the device.</summary>
        /// ### <param name="sourcePath"> Path to the source.</param>
        /// ### <param name="name">       File to copy to.</param>
        /// ### <param name="isCommand">  True if is command, false if not.</param>
        public void CopyFileToConfig(string sourcePath, string name, bool isCommand)
        {
            FileStream sourceStream = null;
            // A copy error is held here so the device cache is still cleared below before the
            // error is rethrown with its original stack trace.
            ExceptionDispatchInfo copyError = null;
            Stream destinationStream = null;
            try
            {
                sourceStream = System.IO.File.Open(sourcePath, FileMode.Open);

                // The device target is the config directory plus the upper-cased name, opened with
                // the source length.
                destinationStream = wpdDeviceInfo.GetDestinationStream ( Strings.ConfigDirectory + name.ToUpper(), sourceStream.Length, true );

                // The buffer is at least 10000 bytes and grows to the whole file when larger: a
                // 300-byte file uses a 10000-byte buffer, a 25000-byte file a 25000-byte buffer.
                int bufferSize = Math.Max((int)sourceStream.Length, 10000);
                byte[] buffer = new byte[bufferSize];
                int numRead;
                while ((numRead = sourceStream.Read(buffer, 0, bufferSize)) != 0)
                {
                    destinationStream.Write(buffer, 0, numRead);
                }
            }
            catch(Exception ex)
            {
                Log.Error("Unable to copy file to config; name = " + name + "; exception = ", ex);
                copyError = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                if (destinationStream != null)
                {
                    // Flushed before closing so buffered bytes reach the device stream.
                    destinationStream.Flush();
                    destinationStream.Close();
                    destinationStream.Dispose();
                }

                if (sourceStream != null)
                {
                    sourceStream.Close();
                    sourceStream.Dispose();
                }
            }

            // Clear the cache
            try
            {
                // The cache is cleared whether or not the copy worked, so cached values such as
                // the file list are read again; a failure here is only logged.
                wpdDeviceInfo.ClearCache();
            }
            catch (Exception ex)
            {
                Log.Error("Error clearing cache; exception = ", ex);
            } 

            // Rethrows the held copy error after cleanup; on success nothing is thrown.
            copyError?.Throw();
        }


        public void DeleteFileFromConfig(string name)
        {
        }

        #region Cancellation/Erase

        public void DeleteStudyFilesOnDevice()
        {
        }

        #endregion

        #region test mode
        public List<(string, TimeSpan)> GetListOfNifFilesWithApproximateDurations()
        {
            // Sum of every template channel's sampling rate cast to int; a sum of zero makes the
            // whole-number division below throw DivideByZeroException.
            var recordingSampleRateSum = RecordingTemplate.Channels.Sum(c => (int)c.SamplingRate);

            return FilesOnDevice
                .Where(s => s.EndsWith(Strings.NifFileExtension, StringComparison.InvariantCultureIgnoreCase))
                .OrderBy(f => f, new NumericalSorter())
                .Select(path =>
                {
                    // Each file's length is queried from the device separately.
                    var streamLength = GetFileStreamLength(path); 
                    // Each sample is taken as two bytes. For example, 1,200,000 bytes with
                    // channels summing 300 Hz gives 1,200,000 / 2 / 300 = 2000 seconds. The
                    // division is done in whole numbers, so any fraction of a second is dropped
                    // before TimeSpan.FromSeconds.
                    var duration = streamLength / 2 / recordingSampleRateSum;
                    return (path, TimeSpan.FromSeconds(duration));
                })
                .ToList();
        }
        #endregion

        /// <summary>
        /// Sends the clock as an A1ConfigCommand synchronously; the returned task is already
        /// complete, so errors surface as exceptions from this call, not from the task.
        /// </summary>
        public Task SetDeviceClockAndScheduleRecording(DateTime? deviceClock, DateTime? scheduledRecordingStart)
        {
            A1ConfigCommand cmd = new A1ConfigCommand(deviceClock);
            SendCommand(cmd);
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Runs the whole download on the caller's thread; with no Recording it returns without
        /// raising any status event.
        /// </summary>
        public void Download()
        {
            if (Recording == null)
            {
                return;
            }

            downloading = true;
            downloadCancelled = false;

            // downloadThread is not set here, so CancelDownload can only set the flag and cancel
            // the downloader for this path.
            DownloadThreadMethod(Recording);
        }

        public void DownloadAsync()
        {
            if (Recording == null)
            {
                return;
            }

            downloading = true;
            downloadCancelled = false;
            // The worker copies the caller's culture and UI culture so text produced during the
            // download matches the caller's.
            downloadThread = new Thread(DownloadThreadMethod)
                             {
                                 CurrentCulture = Thread.CurrentThread.CurrentCulture,
                                 CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                             };
            downloadThread.Start(Recording);
        }
        
        /// <summary>
        /// Apart from the early return when the argument is not an IRecording, each exit raises a
        /// closing status event: Finished with Success, or Cancelled.
        /// </summary>
        private void DownloadThreadMethod(object recording)
        {
            var rec = recording as IRecording;
            if (rec == null)
            {
                return;
            }

            try
            {
                writer = new RecordingWriter(Recording);
                OnDownloadStatusChanged(0, 0, DownloadMessages.Preparing, DownloadMessages.None);

                string directory = rec.Info.Storage.Directory;

                // Each entry pairs a device file name with the same name under the storage
                // directory.
                var filesToDownload = CreateListOfFilesToDownload(directory);

                // A failure on one file is logged and the loop moves to the next; cancellation is
                // checked only after each copy returns.
                for (int i = 0; i < filesToDownload.Count; i++)
                {
                    string source = null;
                    string destination = null;
                    try
                    {
                        source = filesToDownload[i].Item1;
                        destination = filesToDownload[i].Item2;
                        CopyFileFromDevice(source, destination);
                        if (downloadCancelled)
                        {
                            // While merging, a cancel is reported as Finished with Success rather
                            // than Cancelled.
                            if (IsMerging)
                            {
                                OnDownloadStatusChanged(100, -1, DownloadMessages.Finished, DownloadMessages.Success);
                            }
                            else
                            {
                                OnDownloadStatusChanged(0, -1, DownloadMessages.Cancelled, DownloadMessages.None);
                            }
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(string.Format("Error downloading file from {0} to {1}", source, destination), ex);
                    }
                }

                // The internal log is tried first and the other log only if that returned false;
                // an exception from copying either log is rethrown and ends in the general catch
                // below.
                if (!TryCombineLogFiles(Strings.InternalLogFile, directory))
                    TryCombineLogFiles(Strings.LogFile, directory);

                var downloadableFiles = new List<string>();

                // Only names ending in the NIF extension are handed to the downloader for
                // conversion.
                downloadableFiles.AddRange(FilesOnDevice.Where(s => s.EndsWith(Strings.NifFileExtension, StringComparison.InvariantCultureIgnoreCase)));
                var deviceInfo = new Lorvitor.ComponentModel.DeviceInformation
                                 {
                                     Name = Recording.Info.DeviceInfo.Name,
                                     Id = "LorvitorA1",
                                     Serial = Recording.Info.DeviceInfo.Serial,
                                     FirmwareVersion = Recording.Info.DeviceInfo.FirmwareVersion
                                 };
                // A device version that does not parse falls back to new Version(), which is 0.0.
                var deviceInfoVersion = Version.TryParse(Recording.Info.DeviceInfo.Version, out Version deviceVersion)
                                            ? deviceVersion
                                            : new Version();
                writer.AddDevice(deviceInfo);
                downloader = new RecordingDownloaderVersion3(writer, TypeID, Serial, deviceInfoVersion);
                // Downloader progress reaches DownloadStatusChanged through
                // DownloadProgressUpdate.
                downloader.ProgressUpdate += DownloadProgressUpdate;
                var dateTime = new Dictionary<string, long>();
                // Each file name becomes a key with value 0; a repeated name in FilesOnDevice
                // makes Add throw ArgumentException, which ends in the general catch.
                downloadableFiles.ForEach(t => dateTime.Add(t, 0));
                // GetFileStream is passed as the reader, so the downloader opens every file
                // through wpdDeviceInfo.
                downloader.DownloadRecordingTo(dateTime, rec, GetFileStream);
                if (downloader.IsDownloadSuccessful)
                {
                    // Sampling rates are updated only after a successful conversion.
                    writer.UpdateSamplingRateForAllSessions();
                    OnDownloadStatusChanged(100, -1, DownloadMessages.Finished, DownloadMessages.Success);
                }
                else if (IsMerging)
                {
                    OnDownloadStatusChanged(100, -1, DownloadMessages.Finished, DownloadMessages.Success);
                }
                else
                {
                    OnDownloadStatusChanged(0, -1, DownloadMessages.Cancelled, DownloadMessages.None);
                }
            }
            catch (LicenseException)
            {
                // A license failure is always reported as Cancelled with the Licensed message,
                // whatever IsMerging holds.
                rec.DownloadWasCancelled = true;
                OnDownloadStatusChanged(0, -1, DownloadMessages.Cancelled, DownloadMessages.Licensed);
            }
            catch (Exception ex)
            {
                rec.DownloadWasCancelled = true;
                Log.Error("Caught general exception downloading file", ex);
                if (IsMerging)
                {
                    OnDownloadStatusChanged(100, -1, DownloadMessages.Finished, DownloadMessages.Success);
                }
                else
                {
                    OnDownloadStatusChanged(0, -1, DownloadMessages.Cancelled, DownloadMessages.None);
                }
            }
            finally
            {
                // Whatever the outcome, the flag is cleared, every signal of the recording is
                // marked offline and the downloader is dropped, so a later CancelDownload only
                // sets the flag.
                downloading = false;
                if (rec.Signals != null)
                {
                    foreach (ISignal signal in rec.Signals)
                    {
                        signal.IsOnline = false;
                    }
                }

                downloader = null;
            }
        }

        private bool TryCombineLogFiles(string sourceFileName, string directory)
        {
            var tempFilePath = System.IO.Path.Combine(directory, "temp_" + Strings.LogFile);
            // Whichever device log is named, the local copy is written under the InternalLogFile
            // name in the directory.
            var sourceFilePath = System.IO.Path.Combine(directory, Strings.InternalLogFile);
            try
            {
                CopyFileFromDevice(sourceFileName, sourceFilePath);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                // Copy errors are written to the console and rethrown to the caller.
                throw;
            }
            
            // The local file exists only if the copy produced it; a device file with no stream
            // leaves none, and the method returns false.
            var hasLogFiles = System.IO.File.Exists(sourceFilePath);
            if (hasLogFiles)
            {
                try
                {
                    // Zip the log file and clean up
                    if (System.IO.File.Exists(tempFilePath))
                    {
                        System.IO.File.Delete(tempFilePath);
                    }

                    ZipUtilities.ZipSingleFile(sourceFilePath, tempFilePath);

                    // The unzipped copy is removed once the zip exists; a failure in zipping or
                    // deleting is logged and gives false.
                    System.IO.File.Delete(sourceFilePath);
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error("Error while zipping log files", ex);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a lazy, case-insensitive suffix filter over the FilesOnDevice array taken at
        /// call time.
        /// </summary>
        private IEnumerable<string> GetFilePathsMatchingExtension(string ext)
        {
            return FilesOnDevice.Where(s => s.EndsWith(ext,
                                                       StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary> Copies the file from the device.</summary>
        /// ### <param name="sourceFile">      Full pathname of the source file.</param>
        /// ### <param name="destinationFile"> Full pathname of the destination file.</param>
        /// ### <exception cref="DeviceStreamException">Thrown when there is a streaming error.</exception>
        public void CopyFileFromDevice(string sourceFile, string destinationFile)
        {
            IDeviceStream sourceStream = null;
            Stream destinationStream = null;
            var cancelledMidCopy = false;
            try
            {
                // An existing destination is kept and nothing is copied, so a repeated download
                // into the same directory skips files already there.
                if (System.IO.File.Exists(destinationFile))
                    return;
                
                sourceStream = GetFileStream(sourceFile);
                // A device file with no stream returns before any destination file is created.
                if (sourceStream == null)
                    return;

                // CreateNew throws IOException if the file appears between the existence check and
                // this call.
                destinationStream = new FileStream(destinationFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                var buffer = new byte[10000];
                while (true)
                {
                    // A cancel stops the copy, and the partly written file is removed so a later
                    // download copies it again.
                    if (downloadCancelled)
                    {
                        cancelledMidCopy = true;
                        break;
                    }

                    var numRead = sourceStream.Read(buffer, 0, 10000);
                    if (numRead == 0)
                    {
                        break;
                    }
                    destinationStream.Write(buffer, 0, numRead);
                }
            }
            finally
            {
                if (destinationStream != null)
                {
                    destinationStream.Close();
                    // Only a cancel removes the destination; an exception still closes both
                    // streams and then propagates.
                    if (cancelledMidCopy)
                        System.IO.File.Delete(destinationFile);
                }

                if (sourceStream != null)
                {
                    sourceStream.Dispose();
                }
            }
        }

        public bool StreamFilesFromDevice(string destinationFolder, IProgress<double> progress, CancellationToken token)
        {
            // The file set is chosen by case-insensitive suffix match against several names and
            // extensions.
            var fileList = FilesOnDevice.Where(s => s.EndsWith(Strings.NifFileExtension, StringComparison.InvariantCultureIgnoreCase)
                                                    || s.EndsWith(Strings.LogFile, StringComparison.InvariantCultureIgnoreCase)
                                                    || s.EndsWith(Strings.EventFile, StringComparison.InvariantCultureIgnoreCase)
                                                    || s.EndsWith(Strings.EventsFile, StringComparison.InvariantCultureIgnoreCase)
                                                    || s.EndsWith(Strings.SubjectInfoFile, StringComparison.InvariantCultureIgnoreCase)).ToArray();

            // The combined length of all chosen files is the progress denominator; for files of
            // 4000 and 6000 bytes, progress reads 0.4 after the first file and 1.0 after the
            // second.
            var totalSizeOfFiles = fileList.Sum(GetFileStreamLength);

            double totalBytesRead = 0;
            IDeviceStream sourceStream = null;
            foreach (string path in fileList)
            {
                // A cancel seen here, before a file starts, throws OperationCanceledException out
                // of the method, while a cancel inside the read loop returns false.
                token.ThrowIfCancellationRequested();
                string destPath = System.IO.Path.Combine(destinationFolder, System.IO.Path.GetFileName(path));
                sourceStream = GetFileStream(path);
                try
                {
                    // File.Create overwrites an existing destination, unlike CopyFileFromDevice,
                    // which skips it.
                    using (var destinationFile = System.IO.File.Create(destPath))
                    {
                        // A missing device stream leaves an empty destination file and stops with
                        // false, so later files are not copied.
                        if (sourceStream == null)
                        {
                            destinationFile.Close();
                            return false;
                        }

                        var buffer = new byte[10000];
                        try
                        {
                            int bytesRead;
                            while ((bytesRead = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                token.ThrowIfCancellationRequested();
                                destinationFile.Write(buffer, 0, bytesRead);
                                totalBytesRead += bytesRead;

                                // Progress is the fraction of bytes read across all files, from 0
                                // to 1.
                                var currentFileProgress = (totalBytesRead / totalSizeOfFiles);
                                progress?.Report(currentFileProgress);
                            }
                        }
                        catch (IOException ioEx)
                        {
                            Log.Error("Error streaming Files from Lorvitor A1 Device: " + ioEx.Message);
                            // The first error returns false; files already copied remain in the
                            // destination folder.
                            return false;
                        }
                        catch (OperationCanceledException)
                        {
                            Log.Debug("Download File Cancelled");
                            destinationFile.Close();
                            sourceStream.Close();
                            return false;
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Error streaming Files from Lorvitor A1 Device: " + ex.Message);
                            return false;
                        }
                    }
                }
                finally
                {
                    // Each source stream is disposed before the next file is opened.
                    sourceStream?.Dispose();
                }
            }
            return true;
        }

        private static List<(string, string)> CreateListOfFilesToDownload(string directory)
        {
            var extensions = new List<string> {Strings.NifFileExtension, Strings.EventsFile, Strings.EventFile, Strings.SubjectInfoFile};
            // For each name the device path is the name itself and the local path is that name
            // under the directory.
            return extensions.Select(ext => (ext, System.IO.Path.Combine(directory, ext))).ToList();
        }

        #region Download Cancellation

        public void CancelDownload()
        {
            // The flag is set first so the copy loops stop, then the downloader is cancelled if
            // the conversion step is running.
            downloadCancelled = true;
            downloader?.CancelDownload();

            // Only a thread from DownloadAsync is waited on; a synchronous Download has no thread
            // stored here.
            if (downloadThread != null && downloadThread.IsAlive)
            {
                // Wait 3 seconds for the thread to wrap up, otherwise abort it.
                if (!downloadThread.Join(3000))
                {
                    downloadThread.Abort();

                    // Give the aborted thread some time to clean up.
                    downloadThread.Join(5000);
                }
            }
        }
        #endregion

        #region IDownloadDevice Members

        public DownloadStatus Status => wpdDeviceInfo.DownloadStatus;

        public string RecordingID => recordingID;

        /// <summary>
        /// Computed on first read and kept until ClearCachedValues resets it.
        /// </summary>
        public Periods RecordingPeriods
        {
            get
            {
                if (recordingPeriods == null)
                {
                    ExtractRecordingPeriodsFromDeviceEvents();
                }

                return recordingPeriods;
            }
        }

        public DeviceEvent[] EventsFromLog
        {
            get
            {
                if (cachedDeviceEvents == null)
                {
                    cachedDeviceEvents = GetDeviceEvents();
                }

                return cachedDeviceEvents;
            }
        }

        /// <summary>
        /// Periods from the log events are preferred; any exception, a null result or an empty
        /// result falls back to periods derived from the device file names.
        /// </summary>
        private void ExtractRecordingPeriodsFromDeviceEvents()
        {
            try
            {
                var periods = new InMemoryDeviceEvents(EventsFromLog).GetPeriods();
                if (periods != null && !periods.IsEmpty)
                {
                    recordingPeriods = periods;
                    return;
                }
            }
            catch { }
            recordingPeriods = RecordingDownloaderVersion3.GetDownloadPeriods(FilesOnDevice);
        }

        public string Path => string.Empty;

        public bool IsDownloading => downloading;

        public bool IsMerging
        {
            get => isMerging;
            set => isMerging = value;
        }

        #endregion

        /// <summary> Reads the log file from the device.</summary>
        /// ### <returns> Array of device events.</returns>
        private DeviceEvent[] GetDeviceEvents()
        {
            string[] lines;
            try
            {
                using (var sourceStream = GetFileStream(Strings.LogFile))
                {
                    if (sourceStream == null)
                        return new DeviceEvent[0];

                    // The log is read as UTF-8 lines before the stream is disposed.
                    lines = sourceStream.ReadAllLines(Encoding.UTF8);
                }
            }
            catch
            {
                return new DeviceEvent[0];
            }

            var deviceEvents = DeviceEvents.LoadDeviceEventsFromLog(lines);

            return deviceEvents.ToArray();
        }

        private void OnDownloadStatusChanged(double dataProgress, double totalProgress, DownloadMessages status, DownloadMessages message)
        {
            // Without subscribers the event arguments are not created.
            if (DownloadStatusChanged != null)
            {
                var args = new DownloadEventArgs(dataProgress, totalProgress, status, message);
                DownloadStatusChanged(this, args);
            }
        }

        /// <summary>
        /// Each of the five values is copied only when Properties holds it as a string; missing
        /// values leave the target's existing field untouched.
        /// </summary>
        private void PopulateDeviceInfo ( DeviceInfo targetInfo )
        {
            var properties = Properties;
            if (Properties.ValueExists ( Lorvitor.CommonStrings.Strings.DevicePropertyName, typeof ( string ) ))
            {
                targetInfo.Name = (string) properties [Lorvitor.CommonStrings.Strings.DevicePropertyName];
            }

            if (Properties.ValueExists ( Lorvitor.CommonStrings.Strings.DevicePropertyFirmwareVersion, typeof ( string ) ))
            {
                targetInfo.Version = (string) properties [Lorvitor.CommonStrings.Strings.DevicePropertyFirmwareVersion];
            }

            if (Properties.ValueExists(Lorvitor.CommonStrings.Strings.DevicePropertyFirmwareString, typeof(string)))
            {
                targetInfo.FirmwareVersion = (string)properties[Lorvitor.CommonStrings.Strings.DevicePropertyFirmwareString];
            }

            if (Properties.ValueExists ( Lorvitor.CommonStrings.Strings.DevicePropertySerial, typeof ( string ) ))
            {
                targetInfo.Serial = (string) properties [Lorvitor.CommonStrings.Strings.DevicePropertySerial];
            }
            
            if (Properties.ValueExists(Lorvitor.CommonStrings.Strings.DevicePropertyLicensed, typeof(string)))
            {
                // IsLicensed is true only when the stored text equals DevicePropertyTrue exactly,
                // using case-sensitive string equality.
                targetInfo.IsLicensed = (string)properties[Lorvitor.CommonStrings.Strings.DevicePropertyLicensed] == Lorvitor.CommonStrings.Strings.DevicePropertyTrue;
            }
        }

        /// <summary> Ejects the or unmounts a device .</summary>
        /// ### <returns> True if it succeeds, false if it fails.</returns>
        public Task<bool> Eject(bool checkPressureCalibration)
        {
            // With no command drive name, eject reports success without ejecting anything.
            var driveName = wpdDeviceInfo.CommandDriveName;
            if (string.IsNullOrEmpty(driveName))
                return Task.FromResult(true);

            // The \\?\ prefix is stripped before the name is passed to the ejector; ejection runs
            // synchronously and the returned task is already complete.
            return Task.FromResult(USBDeviceEjector.EjectUSBDevice(driveName.Replace( @"\\?\", string.Empty)));
        }

        /// <summary>
        /// The auxiliary-device and drive-format members below do nothing and return fixed results:
        /// connection status true, activation mode Unknown, drive format valid.
        /// </summary>
        public void ConnectToAuxiliaryDevice(string bluetoothAddress) { }

        public Task<bool> CheckAuxiliaryDeviceConnectionStatus(string bluetoothAddress, CancellationToken ct)
        {
            return Task.FromResult(true);
        }

        public void SetOximeterActivationMode(ActivationMode activationMode, string bluetoothAddress) { }

        public Task<ActivationMode> GetOximeterActivationMode(string bluetoothAddress)
        {
            return Task.FromResult(ActivationMode.Unknown);
        }

        public Task DisconnectFromAuxiliaryDevice(string bluetoothAddress)
        {
            return Task.CompletedTask;
        }

        public bool CheckDriveFormatValid() { return true; }

        public void FormatDrives() { }

        public IEnumerable<ChannelTemplate> GetCoreChannels()
        {
            // Each name is looked up through FindChannelByName, and ToList runs the lookups once
            // at call time.
            return new List<string>
                   {
                       SignalNames.DeviceDate,
                       SignalNames.DeviceTime,
                       SignalNames.DeviceBattery,
                       SignalNames.DeviceBatteryPower,
                       SignalNames.DeviceMemory,
                       SignalNames.DevicePowerState,
                       SignalNames.BiLevelSetting,
                       SignalNames.BiLevelMaxIPAP,
                       SignalNames.BiLevelMinIPAP,
                       SignalNames.BiLevelMinEPAP,
                       SignalNames.RampStartPressure,
                       SignalNames.RampTime,
                       SignalNames.BiLevelS,
                       SignalNames.IPAPMax
                   }.Select(LorvitorPSGDeviceUtilities.FindChannelByName).ToList();
        }

        public ChannelTemplate GetNasalPressureChannel()
        {
            return LorvitorPSGDeviceUtilities.FindChannelByName(SignalNames.NasalPressure);
        }

        public ChannelTemplate GetMaskPressureChannel()
        {
            return LorvitorPSGDeviceUtilities.FindChannelByName(SignalNames.MaskPressure);
        }

        public ChannelTemplate GetAudioChannel()
        {
            return LorvitorPSGDeviceUtilities.FindChannelByName(SignalNames.Audio);
        }

        public IEnumerable<ChannelTemplate> GetMaskAndNasalPressureChannels()
        {
            // Returns the mask pressure channel first, then the nasal one.
            return new List<ChannelTemplate>
                   {
                       GetMaskPressureChannel(),
                       GetNasalPressureChannel()
                   };
        }

        public void ConvertTemplateToDeviceCompatibility(RecordingTemplate template)
        {
            var usesRawPressure = template.Channels.FindByName("Pressure") != null || template.Channels.FindByName(SignalNames.NasalPressure) != null;
            var usesComputedPressure = template.Channels.FindByName(SignalNames.MaskPressure) != null || template.Channels.FindByName(SignalNames.MaskPressure) != null;

            // A raw nasal pressure channel is added when the template has a "Pressure" or nasal
            // pressure channel but no mask pressure channel.
            if (usesRawPressure && !usesComputedPressure)
            {
                template.Channels.Add(SignalUtilities.GetRawNasalPressureChannel());
            }

            // The battery adjustment runs for every template, whatever the pressure channels.
            A1Utilities.AdjustBatteryType(template);
        }

        public bool DriveHasCorruptFile => false;

        public void SetDevices(IDevices devices) { }

        public IDeviceStream GetFileStream(string path)
        {
            return wpdDeviceInfo.GetFileStream(path);
        }

        public long GetFileStreamLength(string path)
        {
            return wpdDeviceInfo.GetFileStreamLength(path);
        }

        public void SendCommand(DeviceCommand command)
        {
            // Create the file in the temporary directory
            string tempFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            // The command text is written to a uniquely named file in the temp directory.
            System.IO.File.WriteAllText(tempFilePath, command.GetCommandString());

            // Write the file to the device.
            CopyFileToConfig(tempFilePath, SignalNames.Config, true);
            System.IO.File.Delete(tempFilePath);
        }

        public bool Reset() { throw new NotSupportedException(); }

        /// <summary>
        /// Read from wpdDeviceInfo on each access, never stored here.
        /// </summary>
        public string[] FilesOnDevice => wpdDeviceInfo.FilesOnDevice;
        public ISubjectInfo SubjectInfo { get; private set; }

        public long RecordingSize => wpdDeviceInfo.RecordingSize;

        /// <summary>
        /// Status events are raised only while the downloader's data download is incomplete,
        /// carrying its data and total progress; after that this handler raises nothing.
        /// </summary>
        private void DownloadProgressUpdate(object sender, RecordingDownloadEventArgs e)
        {
            DownloadMessages message = 0;
            if (downloader.IsDataDownloadComplete)
            {
                message |= DownloadMessages.CoRelationCalculation;
            }

            if (!(downloader.IsDataDownloadComplete))
            {
                OnDownloadStatusChanged(e.DataProgress, e.TotalProgress, DownloadMessages.Dropped | DownloadMessages.Downloading, message);
            }
        }
    }
}
