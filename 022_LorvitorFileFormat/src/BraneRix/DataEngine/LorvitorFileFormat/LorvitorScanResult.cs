/*
 * Scans a folder of Lorvitor recording files and turns them into a recording description, signals
 * and a channel template. The constructor sorts and registers the file names, then reads the
 * recording id, start time and device details from the first file that yields them. OnLoadSignals
 * picks a loading path from the first sorted file. Classic headers go through
 * LoadClassicLorvitorSignals and MergeSignals, while binary files with a version above 2 become
 * LorvitorSignal3 objects; intermediate files are then converted through a temporary recording,
 * which replaces them in Files. GetRecordingTemplate builds channel templates the same two ways
 * and renames unknown channel types to the nearest known type. The shared Files list,
 * _recordingInfo and _loadedAudioFiles carry state between these calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.FileFormat;
using BraneRix.DataEngine.LorvitorFileFormat.Audio;
using BraneRix.DEBUG;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    /// <summary>
    /// Represents the scan results from a Lorvitor recording.
    /// </summary>
    /// <remarks>
    /// Lorvitor recordings may comprise multiple files, for example when ventilator data
    /// is stored in a separate file. To support this, LorvitorScanResult may contain multiple
    /// files.
    ///
    /// The different files are distinguished by their file type.
    ///     File type  Description
    ///     .ez4       File containing recording meta info and a list of the included signal types.
    ///     .lorvitor       File containing signal data for all signals in the recording.
    ///     .noxa      File containing audio data.
    /// </remarks>
    /// <seealso cref="LorvitorFileFormatScanner"/>
    public class LorvitorScanResult : ScanResult
    {
        /// <summary>
        /// This dictionary is used to prevent duplicate loading of audio files
        /// into the recording being loaded.
        /// </summary>
        private readonly SortedList<string, DateTime> _loadedAudioFiles = new SortedList<string, DateTime>();

        /// <summary>
        /// Most charted signals (EEG, ORN or LORVITOR main type) allowed without a licence. A fifth one
        /// makes CheckSignalsLimit throw unless LicenseGuard reports a licence.
        /// </summary>
        private const int LorvitorIsXMaxCount = 4;
        /// <summary>
        /// MergeSignals drops signals and sessions lasting this many seconds or less, since it
        /// needs a strictly greater duration. A 10.0 s session is dropped and a 10.5 s one is kept.
        /// </summary>
        private const double LorvitorSignalDurationMinimumAcceptance = 10;
        /// <summary>
        /// FindSession matches an audio start time to a session only when they differ by strictly
        /// less than this many seconds. A 9.9 s gap matches, a 10.0 s gap does not.
        /// </summary>
        private const double SessionMatchToleranceSeconds = 10;

        /// <summary>
        /// LoadRecordingInfo and FindPrimaryFile compare these extensions with == against a
        /// lower-cased extension, while the other methods compare them case-insensitively.
        /// </summary>
        private static readonly string LorvitorFileExtension = EmbeddedStrings.Lookup(1315342268);
        private static readonly string LorvitorFileExtension_Intermediate = EmbeddedStrings.Lookup(1315342132);
        private static readonly string LorvitorFileExtension_Intermediate_Audio = EmbeddedStrings.Lookup(1315341468);
        /// <summary>
        /// Used both as _recordingInfo.Type once an identity is found and as the value of the Type
        /// property.
        /// </summary>
        private static readonly string RecordingType = EmbeddedStrings.Lookup(1315342024);
        /// <summary>
        /// Keys looked up in a binary file's channel template CustomProperties by
        /// LoadRecordingInfo. Each value is copied only when it exists and is a string.
        /// </summary>
        private static readonly string Custom_LorvitorProperty_Serial = EmbeddedStrings.Lookup(1315341963);
        private static readonly string Custom_LorvitorProperty_Name = EmbeddedStrings.Lookup(1315341943);
        private static readonly string Custom_LorvitorProperty_Version = EmbeddedStrings.Lookup(1315341903);
        private static readonly string Custom_LorvitorProperty_FirwareVersion = EmbeddedStrings.Lookup(1315341921);
        private static readonly string Custom_LorvitorProperty_HWSerial = EmbeddedStrings.Lookup(1315341839);
        private static readonly string Custom_LorvitorProperty_VentMake = EmbeddedStrings.Lookup(1315342325);
        private static readonly string Custom_LorvitorProperty_Encryption = EmbeddedStrings.Lookup(1315342121);
        private static readonly string Custom_LorvitorProperty_Licensee = EmbeddedStrings.Lookup(1315342103);
        /// <summary>
        /// AddClassicChannelTemplates writes the header HASH and Version under these two keys on
        /// every channel it builds, and sets the audio key to true on the audio channel.
        /// </summary>
        private static readonly string Custom_LorvitorProperty_SubType = EmbeddedStrings.Lookup(1315342073);
        private static readonly string Custom_LorvitorProperty_SubTypeVersion = EmbeddedStrings.Lookup(1315342066);
        private static readonly string Custom_LorvitorProperty_Audio = EmbeddedStrings.Lookup(1315342048);
        /// <summary>
        /// Used as the DeviceID of the extra device entries that LoadRecordingInfo adds for the
        /// hardware serial and the ventilator make.
        /// </summary>
        private static readonly string DeviceInfoType_LORVITOR = EmbeddedStrings.Lookup(1315342083);
        private static readonly string DeviceInfoType_VENT = EmbeddedStrings.Lookup(1315341532);
        private static readonly string ProductName = EmbeddedStrings.Lookup(1315341457);
        private static readonly string LogSource = EmbeddedStrings.Lookup(1315341410);
        /// <summary>
        /// ParseReferenceMainType together with SharedTypePart selects the signal whose sessions
        /// audio files are aligned to. SharedTypePart with AudioSubType also forms the audio signal
        /// type.
        /// </summary>
        private static readonly string ReferenceMainType = EmbeddedStrings.Lookup(1315341443);
        private static readonly string SharedTypePart = EmbeddedStrings.Lookup(1315341422);
        private static readonly string AudioSubType = EmbeddedStrings.Lookup(1315341394);
        private static readonly string TemplateName = EmbeddedStrings.Lookup(1315341372);
        private static readonly string TemplateRecordingId = EmbeddedStrings.Lookup(1315341354);
        /// <summary>
        /// CreateRecording copies the files with these names from the scanned folder into the
        /// destination.
        /// </summary>
        private static readonly string LorvitorResultFilename = EmbeddedStrings.Lookup(1315341340);
        private static readonly string MetaFilename = EmbeddedStrings.Lookup(1315341317);
        private static readonly string MetaFilenameEncrypted = EmbeddedStrings.Lookup(1315341811);
        /// <summary>
        /// IsChannelTypeCharted compares a signal's main type against these three values.
        /// </summary>
        private static readonly string SignalTypes_EEG = EmbeddedStrings.Lookup(1315341794);
        private static readonly string SignalTypes_ORN = EmbeddedStrings.Lookup(1315341780);
        private static readonly string SignalTypes_LORVITOR = EmbeddedStrings.Lookup(1315341774);

        /// <summary>
        /// Files must be populated before LoadRecordingInfo runs, because it reads nothing but
        /// Files.
        /// </summary>
        public LorvitorScanResult(string[] filenames, RecordingLocation info)
            : base(info)
        {
            // Array.Sort reorders the caller's array in place. The resulting order matters: the
            // first file decides the identity search order, and Files[0] decides the loading path
            // in OnLoadSignals.
            Array.Sort(filenames);
            AddFiles(filenames);

            LoadRecordingInfo();
        }

        #region Properties

        /// <summary>
        /// The recording is a whole folder, which is why Info.Location.Directory is searched for
        /// .noxa, .lorvitor3v and .userInfo files.
        /// </summary>
        public override bool IsFolderBased
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Takes the recording identity from the first .lorvitor or intermediate file that yields both a
        /// non-empty id and a start time; the break skips the files after it. Legacy device
        /// properties are assigned before that test, so a file that yields no identity can still
        /// set them.
        /// </summary>
        private void LoadRecordingInfo()
        {
            foreach (var filename in Files)
            {
                // Lower-cased so the == test matches regardless of the file name's case.
                var extension = System.IO.Path.GetExtension(filename).ToLower();
                if (extension == LorvitorFileExtension || extension == LorvitorFileExtension_Intermediate)
                {
                    // Declared outside the try so the finally can close it even when opening or
                    // reading throws. There is no catch, so a read failure leaves the constructor.
                    BinaryReader br = null;
                    try
                    {
                        br = SignalUtility.GetFileReader(filename);

                        // MinValue and the empty string mark "not found"; the test after both
                        // branches needs both to be replaced.
                        var tempStartTime = DateTime.MinValue;
                        string tempRecId = string.Empty;

                        
                        // Classic headers carry the id and start time directly. Any other file
                        // goes through BinaryFileReader, and a null loader leaves the markers
                        // unchanged, so the file yields no identity.
                        if (LorvitorFileReader.IsLorvitorFile(br))
                        {
                            var data = LorvitorFileReader.ReadHeader(br);
                            tempRecId = data.HASH;
                            tempStartTime = data.StartTime;

                        }
                        else
                        {
                            var loader = BinaryFileReader.ReadFile(br);
                            if (loader != null)
                            {
                                var chtemplate = loader.ReadChannelTemplate(br);

                                if (chtemplate != null)
                                {
                                    tempRecId = chtemplate.HASH;
                                    var headers = loader.ReadSessionHeaders(br, chtemplate);
                                    // With no session headers the start time stays MinValue, so
                                    // this file fails the identity test, yet the device properties
                                    // below are still copied from it.
                                    if (headers.Length > 0)
                                    {
                                        tempStartTime = headers[0].StartTime;
                                    }

                                    //Add Lorvitor Info for legacy recordings
                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_Serial, typeof (string)))
                                        _recordingInfo.DeviceInfo.Serial =
                                            (string) chtemplate.CustomProperties[Custom_LorvitorProperty_Serial];
                                    // Each property is written only when present, so a later file
                                    // can overwrite a value set by an earlier one that yielded no
                                    // identity.
                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_Name, typeof(string)))
                                        _recordingInfo.DeviceInfo.Name =
                                            (string)chtemplate.CustomProperties[Custom_LorvitorProperty_Name];
                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_Version, typeof(string)))
                                        _recordingInfo.DeviceInfo.Version =
                                            (string)chtemplate.CustomProperties[Custom_LorvitorProperty_Version];
                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_FirwareVersion, typeof(string)))
                                        _recordingInfo.DeviceInfo.FirwareVersion =
                                            (string)chtemplate.CustomProperties[Custom_LorvitorProperty_FirwareVersion];

                                    
                                    // The hardware serial is stored as an extra device entry of
                                    // the LORVITOR device type.
                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_HWSerial, typeof(string)))
                                    {
                                        // A new entry is added for every file that reaches this
                                        // code and has the property, so files before the
                                        // identifying one can each contribute one.
                                        var oDevice = new DeviceInfo.OtherDeviceInfo();
                                        oDevice.DeviceID = DeviceInfoType_LORVITOR;
                                        oDevice.DeviceSerial =
                                            (string) chtemplate.CustomProperties[Custom_LorvitorProperty_HWSerial];
                                        _recordingInfo.DeviceInfo.AddOtherDevice(oDevice);
                                    }

                                    // The ventilator make is stored in the DeviceSerial field of a
                                    // VENT-typed device entry.
                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_VentMake, typeof(string)))
                                    {
                                        var oDevice = new DeviceInfo.OtherDeviceInfo();
                                        oDevice.DeviceID = DeviceInfoType_VENT;
                                        oDevice.DeviceSerial =
                                            (string)chtemplate.CustomProperties[Custom_LorvitorProperty_VentMake];
                                        _recordingInfo.DeviceInfo.AddOtherDevice(oDevice);
                                    }

                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_Encryption, typeof(string)))
                                        _recordingInfo.DeviceInfo.Encryption =
                                            (string) chtemplate.CustomProperties[Custom_LorvitorProperty_Encryption];

                                    if (chtemplate.CustomProperties.ValueExists(Custom_LorvitorProperty_Licensee, typeof(string)))
                                        _recordingInfo.DeviceInfo.Licensee =
                                            (string)chtemplate.CustomProperties[Custom_LorvitorProperty_Licensee];

                                }
                            }
                        }
                        // Requires both a non-empty id and a real start time. For example, a file
                        // with a HASH but no session headers does not qualify.
                        if (!string.IsNullOrEmpty(tempRecId) && tempStartTime != DateTime.MinValue)
                        {
                            _recordingInfo.RecID = tempRecId;
                            _recordingInfo.RecordingStart = tempStartTime;
                            _recordingInfo.Type = RecordingType;
                            // Stops the search, so later files can neither change the identity nor
                            // add device properties.
                            break;
                        }
                    }
                    finally
                    {
                        if (br != null)
                            br.Close();
                    }
                }
            }

            //add other details, such as Patient info etc
            var info = OnLoadSubjectInfo();
            // A null result from OnLoadSubjectInfo, meaning no .userInfo file was found, keeps the
            // existing SubjectInfo.
            if(info != null) Info.SubjectInfo = info;
            // Directory errors are swallowed, which leaves HasAudio and HasVideo at their earlier
            // values. Only the top folder is searched.
            try
            {
                Info.HasAudio = Directory.GetFiles(Info.Location.Directory, "*.noxa").Length > 0;
                Info.HasVideo = Directory.GetFiles(Info.Location.Directory, "*.lorvitor3v").Length > 0;
            }
            catch { }
            
        }

        #region ScanResult Members

        /// <summary>
        /// Runs in this order: base loading, a limit check, this class's own files when the base
        /// found no signals, intermediate conversion, and then a second limit check.
        /// </summary>
        protected override void OnLoadSignals(ref ScoringsTemp scorings, ref ISignals signals)
        {
            base.OnLoadSignals(ref scorings, ref signals);

            // This first check covers signals added by the base class, before any loading done
            // here.
            CheckSignalsLimit(signals);
            // Own files are read only when the base produced no signals and there is at least one
            // file.
            if (Files.Length > 0 && signals.Count == 0)
            {
                // Only the first sorted file decides classic versus binary for every file.
                var firstReader = SignalUtility.GetFileReader(Files[0]);
                var isclassic = LorvitorFileReader.IsLorvitorFile(firstReader);
                firstReader.Close();

                if (isclassic)
                {
                    LoadClassicLorvitorSignals(ref signals);
                }
                else
                {
                    foreach (var filename in Files)
                    {
                        BinaryReader br = null;
                        try
                        {
                            br = SignalUtility.GetFileReader(filename);
                            var loader = BinaryFileReader.ReadFile(br);
                            // Files the loader cannot read, version 2 or lower, or without entries
                            // are skipped here. Because there is no finally in this loop, the
                            // reader is closed before continue.
                            if (loader == null || loader.GetVersion() <= 2 || !loader.HasEntries())
                            {
                                br.Close();
                                continue;
                            }

                            var chtemplate = loader.ReadChannelTemplate(br);
                            // On success the reader is passed into the signal and is not closed
                            // here.
                            var signal = new LorvitorSignal3(filename, chtemplate, loader.ReadSessionHeaders(br, chtemplate),
                                                        loader.GetDataOffset(), br);
                            // Flagged files have their sessions rebuilt by RefreshSessions before
                            // the signal is added.
                            if (loader.GetIsFlagged())
                            {
                                signal.RefreshSessions();
                            }
                            signals.Add(signal);
                        }
                        catch(Exception)
                        {
                            if (br != null) br.Close();
                        }
                    }
                }

            }

            // Runs on both paths and even when the base supplied signals, so intermediate files
            // are converted whenever present.
            LoadIntermediateSignals(ref signals);
            CheckSignalsLimit(signals);
        }

        /// <summary>
        /// Example: five EEG signals plus three audio signals count as 5, which exceeds 4 and
        /// throws unless LicenseGuard.IsLicensed is true. Four EEG signals plus any number of audio
        /// signals pass.
        /// </summary>
        private void CheckSignalsLimit(ISignals signals)
        {
            // Only EEG, ORN and LORVITOR main types count, so audio and other types never hit the
            // limit.
            var count =
                signals.Where(
                    signal => IsChannelTypeCharted(signal))
                    .Count();
            if (count > LorvitorIsXMaxCount)
            {
                if (LicenseGuard.IsLicensed()) return;
                throw new LicenseException(GetType(), this, SignalLabels.LocalizedMessage5());
            }
        }


        /// <summary>
        /// Converts the intermediate files into a temporary recording in the same folder, deletes
        /// the intermediate sources, and then takes over that recording's signals and files.
        /// </summary>
        private void LoadIntermediateSignals(ref ISignals signals)
        {
            if (HasIntermediate())
            {
                LogAction(SignalLabels.LocalizedMessage6());
                string intermediateFilename = GetIntermediateFilename();
                // Without a matching file name nothing is converted.
                if (string.IsNullOrEmpty(intermediateFilename)) return;

                //Try to find lorvitor_raw_downloader file first
                FileStream stream = new FileStream(intermediateFilename, FileMode.Open, FileAccess.Read);

                // The header is read only as a check; a null header returns before any recording
                // is created or any file is deleted.
                LorvitorIntermediateLoader.LorvitorHeader header = LorvitorIntermediateLoader.LoadHeader(new BinaryReader(stream));
                stream.Close();
                IRecording tempRecording = null;
                if (header == null) return;
                //Legacy file read
                RecordingDownloaderVersion2 d =
                    new RecordingDownloaderVersion2();

                // The recording is created in the scanned folder with this result's own template
                // and subject info, so GetRecordingTemplate runs again here.
                tempRecording = RecordingCreator.Create(Info.Location.Directory,
                                                        new JaltaLia(),
                                                        GetRecordingTemplate(),
                                                        Info.SubjectInfo, null, null);
                // The downloader receives the full Files list, including files that are not
                // intermediate.
                d.DownloadRecordingTo(Files, tempRecording);

                //Remove source files
                foreach (var file in Files)
                {
                    if (string.Compare(System.IO.Path.GetExtension(file), LorvitorFileExtension_Intermediate,
                                       StringComparison.CurrentCultureIgnoreCase) == 0 ||
                        string.Compare(System.IO.Path.GetExtension(file), LorvitorFileExtension_Intermediate_Audio,
                                       StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        RemoveFile(file);
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }

                // The converted signals are added after the deletions, and their files replace the
                // removed sources in Files.
                foreach (var s in tempRecording.Signals)
                    signals.Add(s);

                AddFiles(tempRecording.Files);
            }
        }

        /// <summary>
        /// Returns the first Files entry whose extension matches case-insensitively, or an empty
        /// string when none does.
        /// </summary>
        private string GetIntermediateFilename()
        {
            foreach (var file in Files)
            {
                if (string.Compare(System.IO.Path.GetExtension(file), LorvitorFileExtension_Intermediate,
                                   StringComparison.CurrentCultureIgnoreCase) == 0)
                    return file;
            }
            return string.Empty;
        }

        /// <summary>
        /// Loads every .lorvitor file and merges it into signals. Audio is then aligned to the sessions
        /// of the reference signal.
        /// </summary>
        private void LoadClassicLorvitorSignals(ref ISignals signals)
        {
            // Signal files are merged first and audio files second; the audio pass needs the
            // reference signal built from them.
            foreach (var filename in Files)
            {
                if (string.Compare(System.IO.Path.GetExtension(filename), LorvitorFileExtension,
                                   StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    try
                    {
                        //Try to optimize speed by minimizing selection between channel templates
                        var selection = new Signals();
                        selection.AllowDuplicateSignalTypes = false;

                        LoadLorvitorFileSignals(filename, selection);
                        MergeSignals(signals, selection);
                    }
                    catch (Exception ex)
                    {
                        // An error in one file is logged and the remaining files are still loaded.
                        Utilities.LogException(ex, Logger, ProductName);
                    }
                }
            }

            // Looked up only after every .lorvitor file is merged, so audio can match sessions from any
            // of them.
            var referenceSignal = signals[SignalType.Parse(ReferenceMainType, SharedTypePart)];
            foreach (var filename in Files)
            {
                //Load audio
                var fi = new FileInfo(filename);
                // Audio files of 1000 bytes or less, or files that no longer exist, are skipped.
                if (fi.Exists && fi.Length > 1000 &&
                    string.Compare(System.IO.Path.GetExtension(filename), LorvitorFileExtension_Intermediate_Audio,
                                   StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    try
                    {
                        var selection = new Signals();
                        selection.AllowDuplicateSignalTypes = false;

                        LoadLorvitorAudioSignal(filename, selection, referenceSignal);
                        MergeSignals(signals, selection);
                    }
                    catch (Exception ex)
                    {
                        Utilities.LogException(ex, Logger, ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same case-insensitive test as GetIntermediateFilename, so both agree on whether
        /// an intermediate file exists.
        /// </summary>
        private bool HasIntermediate()
        {
            foreach (var filename in Files)
            {
                if (string.Compare(System.IO.Path.GetExtension(filename), LorvitorFileExtension_Intermediate,
                                   StringComparison.CurrentCultureIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Video channels come from the index file in the recording folder, after whatever the base
        /// class adds.
        /// </summary>
        protected override void OnLoadMedia(ref IMediaChannels mediaChannels)
        {
            base.OnLoadMedia(ref mediaChannels);

            VideoUtilities.LoadVideoIndexFile(Info.Location.Directory, mediaChannels);
        }

        /// <summary>
        /// Only the first *.userInfo file returned by Directory.GetFiles is read. Its text is
        /// decrypted into patient info, and a failure in FromEncryptedString propagates to the
        /// caller.
        /// </summary>
        protected override SubjectInfo OnLoadSubjectInfo()
        {
            var metaFilenames = Directory.GetFiles(Info.Location.Directory, "*.userInfo");
            // Returns null when the folder has no .userInfo file.
            if (metaFilenames.Length > 0 && File.Exists(metaFilenames[0]))
            {
                string escryptedString = File.ReadAllText(metaFilenames[0]);

                var patt = LorvitorPatientInfo.FromEncryptedString(escryptedString);
                return patt;
            }
            return null;
        }

        /// <summary>
        /// Does not call the base class; the device events are initialized from the recording
        /// location alone.
        /// </summary>
        protected override void OnLoadDeviceEvents(ref IDeviceEvents deviceEvents)
        {
            deviceEvents.Initialize(Info.Location);
        }

        protected override string Type
        {
            get { return RecordingType; }
        }

        #endregion

        /// <summary>
        /// Adds an incoming signal whole when original lacks it; otherwise copies only its long
        /// enough sessions into the existing one. Example: an incoming 3600 s signal already
        /// present, with sessions of 3595 s and 5 s, adds only the 3595 s session.
        /// </summary>
        private void MergeSignals(ISignals original, ISignals selection)
        {
            //Try to optimize speed by minimizing selection between channel templates
            foreach (var signal in selection)
            {
                var duration = (signal.StopTime - signal.StartTime);
                // A signal whose whole span is 10 s or less is ignored, including all of its
                // sessions.
                if (duration.TotalSeconds > LorvitorSignalDurationMinimumAcceptance)
                {
                    if (!original.Contains(signal))
                        original.Add(signal);
                    else
                    {
                        // HasSignal returns the signal already held in original, and that signal
                        // receives the new sessions.
                        var hasSignal = original.HasSignal(signal);
                        foreach (var session in signal.Sessions.Items)
                        {
                            if ((session.StopTime - session.StartTime).TotalSeconds >
                                LorvitorSignalDurationMinimumAcceptance)
                            {
                                // Any exception from the cast or from Add is logged, and only that
                                // session is skipped.
                                try
                                {
                                    ((Sessions)hasSignal.Sessions).Add(session);
                                }
                                catch (Exception ex)
                                {
                                    Utilities.LogException(ex, Logger, LogSource);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Version 0–1 files give one LorvitorSignal per entry, indexed by position. Version 2 files
        /// give one signal per channel that has blocks. Version 3 and above load nothing here.
        /// Errors are logged, and signals added before the failure remain.
        /// </summary>
        private void LoadLorvitorFileSignals(string filename, ISignals signals)
        {
            // The reader is opened before the try, so an open failure reaches the caller, where
            // LoadClassicLorvitorSignals logs it.
            var br = SignalUtility.GetFileReader(filename);
            try
            {
                var header = LorvitorFileReader.ReadHeader(br);
                if (header.Version < 2)
                {
                    // Index is the signal's position in header.Signals, which this reader uses to
                    // locate that signal's data.
                    var reader = new LorvitorSignalReader(br, header);
                    var index = 0;

                    foreach (var signalInfo in header.Signals)
                    {
                        ISignal signal = new LorvitorSignal(signalInfo);
                        ((LorvitorSignal)signal).AddSession(reader, header, signalInfo, index);
                        signals.Add(signal);
                        index++;
                    }
                }
                else if (header.Version < 3)
                {
                    var reader = new SignalFileReader(br, header);
                    foreach (var signalInfo in header.Signals)
                    {
                        // Blocks are looked up by the channel number, not by the signal's
                        // position; channels without blocks get no signal.
                        var headers = reader.GetBlocks(signalInfo.ChannelNumber);
                        if (headers.Length > 0)
                        {
                            ISignal signal = new LorvitorSignal2(header, signalInfo, reader, headers);
                            signals.Add(signal);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Signals already added to the selection before the exception stay there and are
                // still merged.
                Utilities.LogException(ex, Logger, LogSource);
            }
        }

        /// <summary>
        /// The audio signal is added whether or not it matches a session. Its session is refreshed
        /// only on the first match for a given file name within this instance's lifetime.
        /// </summary>
        private void LoadLorvitorAudioSignal(string filename, Signals signals, ISignal referenceSignal)
        {
            var chTemplate = new ChannelTemplate();
            chTemplate.Format = DataFormat.Int32;
            chTemplate.Type = SignalType.Parse(SharedTypePart, AudioSubType);
            chTemplate.Label = SignalLabels.LocalizedMessage1();
            var audioSignal = new LorvitorAudioSignal(filename, chTemplate);
            signals.Add(audioSignal);

            // Example: a file named Part1.NOXA gives the key "part1", so the same name in another
            // case counts as a duplicate.
            var key = System.IO.Path.GetFileNameWithoutExtension(filename).ToLower();
            // The match is made against the audio signal's own start time, read after
            // construction.
            var session = FindSession(audioSignal.StartTime, referenceSignal);
            if (session != null && !_loadedAudioFiles.ContainsKey(key))
            {
                _loadedAudioFiles.Add(key, session.StartTime);
                audioSignal.RefreshSession(DateTime.MinValue);
            }
        }

        /// <summary>
        /// Returns the first session in Items order whose start lies within the tolerance. Example:
        /// audio starting at 22:00:05 matches a session starting at 22:00:00, while a gap of
        /// exactly 10 s does not.
        /// </summary>
        private static ISession FindSession(DateTime startTime, ISignal signal)
        {
            if (signal != null)
            {
                foreach (var session in signal.Sessions.Items)
                {
                    if (Math.Abs((startTime - session.StartTime).TotalSeconds) < SessionMatchToleranceSeconds)
                        return session;
                }
            }
            return null;
        }

        #region Overrides of ScanResult

        /// <summary>
        /// False marks this as a foreign format, so CreateRecording is the way to turn it into a
        /// native recording.
        /// </summary>
        public override bool IsNativeFormat
        {
            get { return false; }
        }

        /// <summary>
        /// A new Version object with the value 2.0.0 is returned on each read.
        /// </summary>
        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }

        /// <summary>
        /// Returns null when there are no files or no intermediate or .lorvitor file. Otherwise it
        /// builds channels either from classic headers or from binary files, and then renames
        /// types.
        /// </summary>
        public override RecordingTemplate GetRecordingTemplate()
        {
            RecordingTemplate template = null;
            if (Files.Length > 0)
            {
                // An intermediate file is preferred over a .lorvitor file. It also decides whether the
                // classic layout applies.
                var primaryFilename = FindPrimaryFile(Files);
                if (string.IsNullOrEmpty(primaryFilename)) return null;

                // The classic test here reads the primary file, while OnLoadSignals reads
                // Files[0].
                var br = SignalUtility.GetFileReader(primaryFilename);
                var isclassic = LorvitorFileReader.IsLorvitorFile(br);
                br.Close();

                template = new RecordingTemplate();
                template.Name = TemplateName;
                template.RecordingID = TemplateRecordingId;
                if (isclassic)
                {
                    AddClassicChannelTemplates(template);
                }
                else
                {
                    foreach (var filename in Files)
                    {
                        BinaryReader reader = null;
                        try
                        {
                            reader = SignalUtility.GetFileReader(filename);
                            var loader = BinaryFileReader.ReadFile(reader);
                            // Uses the same version-above-2 and has-entries test as OnLoadSignals,
                            // and ignores files that fail to read.
                            if (loader != null && loader.GetVersion() > 2 && loader.HasEntries())
                            {
                                var chtemplate = loader.ReadChannelTemplate(reader);
                                if (chtemplate != null)
                                    template.Channels.Add(chtemplate);
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (reader != null) reader.Close();
                        }
                    }
                }
                try
                {
                    // A failure while renaming types is ignored, and the template is returned with
                    // whatever types it has.
                    MatchChannelTypes(template, GetKnownSignalTypes());
                }
                catch
                {
                }
            }
            return template;
        }

        /// <summary>
        /// Copies the meta file and the result file into the destination before the base class
        /// creates the recording. Files that already exist at the destination are left untouched.
        /// </summary>
        public override IRecording CreateRecording(string destinationPath, IWriteableFileFormat writableFormat)
        {
            var ez3 = System.IO.Path.Combine(Path, LorvitorResultFilename);
            var info = System.IO.Path.Combine(Path, MetaFilename);
            // Falls back to the encrypted meta name, but either source is saved under the plain
            // MetaFilename at the destination.
            if (!File.Exists(info))
                info = System.IO.Path.Combine(Path, MetaFilenameEncrypted);
            if (File.Exists(info))
            {
                var copy = System.IO.Path.Combine(destinationPath, MetaFilename);
                if (!File.Exists(copy))
                {
                    File.Copy(info, copy);
                }
            }
            if (File.Exists(ez3))
            {
                var copy = System.IO.Path.Combine(destinationPath, LorvitorResultFilename);
                if (!File.Exists(copy))
                {
                    File.Copy(ez3, copy, true);
                }
            }
            return base.CreateRecording(destinationPath, writableFormat);
        }

        #endregion

        /// <summary>
        /// Makes two passes, so an intermediate file wins even when a .lorvitor file sorts before
        /// it; an empty string means neither kind exists.
        /// </summary>
        private string FindPrimaryFile(string[] filenames)
        {
            foreach (var filename in filenames)
            {
                if (System.IO.Path.GetExtension(filename).ToLower() == LorvitorFileExtension_Intermediate)
                    return filename;
            }
            foreach (var filename in filenames)
            {
                if (System.IO.Path.GetExtension(filename).ToLower() == LorvitorFileExtension)
                    return filename;
            }
            return string.Empty;
        }

        /// <summary>
        /// Lists 18 known types for MatchChannelTypes as a new array on each call. Channel types
        /// already in this list are kept, and others are matched against what is left.
        /// </summary>
        private string[] GetKnownSignalTypes()
        {
            var types = new List<string>();
            types.Add(SignalTypes.AbdomenBeltAC.ToString());
            types.Add(SignalTypes.Audio.ToString());
            types.Add(SignalTypes.CannulaPressure.ToString());
            types.Add(SignalTypes.EtCO2.ToString());
            types.Add(SignalTypes.EtCO2_RR.ToString());
            types.Add(SignalTypes.EtCO2_Waveform.ToString());
            types.Add(SignalTypes.FlowGeneratorPressure.ToString());
            types.Add(SignalTypes.Gravity_X.ToString());
            types.Add(SignalTypes.Gravity_Y.ToString());
            types.Add(SignalTypes.Gravity_Z.ToString());
            types.Add(SignalTypes.MaskPressure.ToString());
            types.Add(SignalTypes.Pleth.ToString());
            types.Add(SignalTypes.Pulse.ToString());
            types.Add(SignalTypes.Saturation.ToString());
            types.Add(SignalTypes.SaturationBB.ToString());
            types.Add(SignalTypes.SnoreEnvelope.ToString());
            types.Add(SignalTypes.Thermocouple.ToString());
            types.Add(SignalTypes.ThoraxBeltAC.ToString());
            return types.ToArray();
        }

        /// <summary>
        /// Replaces unknown channel types with the closest matching known signal type not yet in use.
        /// </summary>
        private void MatchChannelTypes(RecordingTemplate template, string[] knownTypes)
        {
            // Each exact match removes that type from remaining, so a second channel with the same
            // type lands in unmatched.
            var remaining = new List<string>(knownTypes);
            var unmatched = new List<ChannelTemplate>();
            foreach (var channel in template.Channels)
            {
                var typeName = channel.Type.ToString();
                if (remaining.Contains(typeName))
                    remaining.Remove(typeName);
                else
                    unmatched.Add(channel);
            }

            foreach (var channel in unmatched)
            {
                // Candidates exclude only the types taken by exact matches in the first pass.
                channel.Type = FindClosestSignalType(channel.Type.ToString(), remaining);
            }
        }

        /// <summary>
        /// Only candidates of the same length with a non-zero distance and at most two differing
        /// positions are ranked. The smallest distance wins, and on equal distances the first
        /// candidate in list order is kept.
        /// </summary>
        private SignalType FindClosestSignalType(string typeName, List<string> candidates)
        {
            var ranked = new SortedList<int, string>();
            foreach (var candidate in candidates)
            {
                // Strings of different lengths are never considered. For example, "Pulse" cannot
                // replace "Pulses".
                if (candidate.Length == typeName.Length)
                {
                    int differences = 0;
                    var distance = GetCharacterDistance(candidate, typeName, out differences);
                    // A distance of 0 means the names differ only in case, and such a candidate is
                    // not ranked.
                    if (distance > 0 && differences < 3 && !ranked.ContainsKey(distance))
                        ranked.Add(distance, candidate);
                }
            }
            // SortedList orders by key, so Values[0] holds the candidate with the lowest distance.
            if (ranked.Count > 0)
                return SignalType.Parse(ranked.Values[0]);
            // When no candidate qualifies, the original name is parsed back unchanged.
            return SignalType.Parse(typeName);
        }

        /// <summary>
        /// Returns -1 for unequal lengths. Otherwise it sums the absolute byte differences of the
        /// lower-cased strings and counts the positions that differ. Example: "EtCO2" versus
        /// "EtCO3" gives distance 1 and differences 1, and "Pulze" versus "Pulse" gives distance 7
        /// and differences 1.
        /// </summary>
        private int GetCharacterDistance(string first, string second, out int differences)
        {
            if (first.Length != second.Length)
            {
                differences = 0;
                return -1;
            }
            var distance = 0;
            differences = 0;
            // Encoding.ASCII turns every non-ASCII character into '?', so such characters compare
            // equal to one another.
            var firstBytes = Encoding.ASCII.GetBytes(first.ToLower());
            var secondBytes = Encoding.ASCII.GetBytes(second.ToLower());
            for (var i = 0; i < firstBytes.Length; i++)
            {
                var difference = Math.Abs(firstBytes[i] - secondBytes[i]);
                if (difference > 0)
                    differences++;
                distance += difference;
            }
            return distance;
        }

        /// <summary>
        /// The first readable .lorvitor or intermediate header supplies all signal channels. The first
        /// audio file with a header adds a single audio channel. The continue keeps a signal file
        /// from also being tried as audio.
        /// </summary>
        private void AddClassicChannelTemplates(RecordingTemplate template)
        {
            // Each flag lets only one source contribute: one signal header and one audio header.
            var signalsLoaded = false;
            var audioLoaded = false;
            foreach (var filename in Files)
            {
                var extension = System.IO.Path.GetExtension(filename);
                if (!signalsLoaded)
                {
                    if (string.Compare(extension, LorvitorFileExtension, StringComparison.CurrentCultureIgnoreCase) == 0 ||
                        string.Compare(extension, LorvitorFileExtension_Intermediate, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        BinaryReader br = null;
                        try
                        {
                            br = SignalUtility.GetFileReader(filename);
                            var header = LorvitorFileReader.ReadHeader(br);

                            foreach (var si in header.Signals)
                            {
                                var chTemplate = si.CreateChannelTemplate();

                                if (chTemplate != null)
                                {
                                    // Every channel gets the full header property set plus the
                                    // header HASH and Version under the SubType keys.
                                    chTemplate.CustomProperties.Add(header.Properties);
                                    chTemplate.CustomProperties[Custom_LorvitorProperty_SubType] = header.HASH;
                                    chTemplate.CustomProperties[Custom_LorvitorProperty_SubTypeVersion] = header.Version;

                                    chTemplate.HASH = header.HASH;
                                    template.Channels.Add(chTemplate);
                                }
                            }
                            // Set only after every channel is added. A throw partway leaves the
                            // flag false, so the next signal file is tried, while channels added
                            // before the throw remain.
                            signalsLoaded = true;
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (br != null) br.Close();
                        }
                        // Skips the audio check below, even when the header read failed.
                        continue;
                    }
                }

                if (!audioLoaded &&
                    string.Compare(extension, LorvitorFileExtension_Intermediate_Audio, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    BinaryReader src = null;
                    try
                    {
                        src = SignalUtility.GetFileReader(filename);
                        var header = LorvitorAudioLoader.LoadHeader(src);
                        // A null audio header leaves audioLoaded false, so the next audio file is
                        // tried.
                        if (header != null)
                        {
                            var chTemplate = new ChannelTemplate();
                            // Channel number -1 marks this as a channel that does not come from
                            // the signal header.
                            chTemplate.ChannelNumber = -1;
                            chTemplate.CustomProperties.Add(header.Properties);
                            chTemplate.Format = DataFormat.Int16;
                            chTemplate.HASH = header.Hash;
                            chTemplate.Label = SignalLabels.LocalizedMessage1();
                            chTemplate.Offset = 0;
                            chTemplate.Scale = 1;
                            chTemplate.SamplingRate = header.SamplingRate;
                            chTemplate.Type = SignalTypes.Audio;
                            chTemplate.Unit = string.Empty;
                            chTemplate.CustomProperties[Custom_LorvitorProperty_SubType] = header.Hash;
                            chTemplate.CustomProperties[Custom_LorvitorProperty_SubTypeVersion] = header.Version;
                            chTemplate.CustomProperties[Custom_LorvitorProperty_Audio] = true;

                            template.Channels.Add(chTemplate);
                            audioLoaded = true;
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (src != null) src.Close();
                    }
                }
            }
        }

        #region NetMotion Support

        /// <summary>
        /// Filter to only include LORVITOR, ORN and EEG signals.
        /// Used for checking if the number of signals loaded is within number of allowed signals.
        /// </summary>
        private static bool IsChannelTypeCharted(ISignal sig)
        {
            // Only the main type counts, compared ordinally and without regard to case, so sub
            // types never affect the licence limit.
            return
                string.Equals(sig.Type.MainType, SignalTypes_EEG, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(sig.Type.MainType, SignalTypes_ORN, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(sig.Type.MainType, SignalTypes_LORVITOR, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
