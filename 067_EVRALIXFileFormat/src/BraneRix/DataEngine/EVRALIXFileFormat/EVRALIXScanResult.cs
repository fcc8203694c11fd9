/*
 * Represents one EVRALIX recording and loads its data on request. Construction reads the recording
 * start from the given file's header and tri-define record, registers any companion files, and
 * builds the recording ID. The base class calls the OnLoad overrides, which hand off to
 * LoadWaveforms, LoadParameters, LoadMarkers and LoadMedia. Each of these finds its files with
 * ScanFiles or by walking the VIDEO folder, logs and skips files that fail, and registers the
 * files it used through AddFile. The shared _timeOffset is recomputed when signals are loaded,
 * pushed into their sessions, and added to marker and video times, so markers and media read
 * before any signal load get a zero offset.
 */
using System;
using System.Collections.Generic;
using System.IO;

using log4net;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.WMVMediaEditor;


namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// One EVRALIX recording found by the scanner. The start time is read at construction; signals,
    /// markers and video are loaded on demand.
    /// </summary>
    public class EVRALIXScanResult : ScanResult
    {
        #region Static members

        //
        // Reference variables.
        //
        private static ILog _refLog = LogManager.GetLogger(typeof(EVRALIXScanResult));

        #endregion

        #region Private member variables

        /// <summary>
        /// Set to true by both constructors and then passed by reference to
        /// EvralixFileReader.LoadParameters for each parameter file, so that call can read or
        /// change it from one file to the next.
        /// </summary>
        bool _initialized;
        /// <summary>
        /// Offset between local time and the signals' start time. It stays zero until LoadWaveforms
        /// or LoadParameters computes it, is copied into every offset-aware session by
        /// UpdateLocalTime, and is added to marker and video start times.
        /// </summary>
        TimeSpan _timeOffset = TimeSpan.FromTicks(0);

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EVRALIXScanResult(IRecordingStorage info, string fileName) : base(info) 
        { 
            _initialized = true;
            // The start time is read before InitRecordingInfo runs; a null or empty fileName
            // leaves RecordingStart untouched, and a read failure is only logged.
            InitFileData(fileName);
            InitRecordingInfo();
        }

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="fileName"></param>
        /// <param name="files"></param>
        public EVRALIXScanResult(IRecordingStorage info, string fileName, string[] files)
            : base(info) 
        {
            _initialized = true;
            InitFileData(fileName);

            // Registers every file of the recording that shares its base name, so they are listed
            // with the result before any data is loaded.
            AddFiles(files);

            InitRecordingInfo();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets a value indicating whether the recording is contained within a folder.
        /// </summary>
        public override bool IsFolderBased { get { return false; } }

        #endregion

        protected override string Type
        {
            get { return Strings.EVRALIX_SHORTDESCRIPTION; }
        }

        protected override System.Threading.Tasks.Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, System.Threading.CancellationToken cancellationToken)
        {
            // Markers are loaded synchronously on the calling thread and the cancellation token is
            // not passed on, so the returned task is already complete; Source is copied to a local
            // so it can be passed by reference.
            var source = scorings.Source;
            LoadMarkers(ref source, ref signals);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            // Base loading runs first; the waveform signals are then added to the same collection.
            base.OnLoadSignals(ref scorings, ref signals);

            LoadWaveforms(ref signals);
        }

        protected override void OnLoadParameters(ref TemporaryScorings scorings, ref ISignals signals)
        {
            base.OnLoadParameters(ref scorings, ref signals);
            LoadParameters(ref signals);
        }

        protected override void OnLoadMedia(ref IMediaChannels mediaChannels)
        {
            base.OnLoadMedia(ref mediaChannels);
            LoadMedia(ref mediaChannels);
        }

        private void LoadMedia(ref IMediaChannels mediaChannels)
        {
            MetadataEditor editor;
            IMediaChannel channel;
            PropertyBag properties;
            string[] items;

            IRecordingInfo info = this.Info;

            IRecordingStorage location = info.Storage;
            // Video is looked for in the subfolders of a VIDEO folder inside the recording
            // directory; if that folder does not exist, no media channel is added.
            string videoFolder = System.IO.Path.Combine(location.Directory, "VIDEO");

            if (Directory.Exists(videoFolder))
            {
                string[] archives = Directory.GetDirectories(videoFolder);

                // A single video channel is shared by every matching file and is created only when
                // the first matching file is found, so a recording with no matching video gets no
                // channel.
                channel = null;

                foreach (string archive in archives)
                {
                    string[] filenames = Directory.GetFiles(archive, "*.wmv");
                    foreach (string filename in filenames)
                    {
                        try
                        {
                            // Each file is opened on its own; any exception for one file, such as
                            // a non-numeric DURATION, STARTTIME or ANGLE value, is logged and the
                            // loop goes on with the next file.
                            editor = new MetadataEditor(filename);
                            try
                            {
                                // Only files whose TITLE attribute equals the recording name,
                                // ignoring case, belong to this recording; other .wmv files in the
                                // archive folders are skipped.
                                if (LoadVideoAttribute(Info.Storage.RecordingName, editor))
                                {                               
                                    // DURATION holds ticks; durations over one second are floored
                                    // to whole seconds, e.g. 12.7 s becomes 12 s, while 0.8 s is
                                    // kept as is.
                                    TimeSpan duration = TimeSpan.FromTicks(Convert.ToInt64(editor.GetAttributeByName("DURATION")));
                                    if (duration.TotalSeconds > 1.0d)    // Round down to the whole second.
                                        duration = TimeSpan.FromSeconds(Math.Floor(duration.TotalSeconds));

                                    // STARTTIME is converted with version 5, which skips the
                                    // four-hour subtraction TimeStampToDateTime applies to
                                    // versions 2 and below, and is then shifted by the current
                                    // _timeOffset, so video loaded before the signals gets no
                                    // offset.
                                    DateTime start = EVRALIXUtilities.TimeStampToDateTime(
                                        Convert.ToUInt32(editor.GetAttributeByName("STARTTIME")),
                                        5) + _timeOffset;

                                    properties = new PropertyBag();

                                    string angleAttribute = editor.GetAttributeByName("ANGLE") as string;
                                    if (!string.IsNullOrEmpty(angleAttribute))
                                    {
                                        // ANGLE must hold exactly two space-separated integers,
                                        // e.g. "15 -3" gives 15 and -3; any other number of items
                                        // is ignored.
                                        items = angleAttribute.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                        if (items.Length == 2)
                                        {
                                            properties["Forwad"] = Convert.ToInt32(items[0]);
                                            properties["Lateral"] = Convert.ToInt32(items[1]);
                                        }
                                    }

                                    string nameAttribute = editor.GetAttributeByName("NAME") as string;
                                    if (!string.IsNullOrEmpty(nameAttribute))
                                    {
                                        properties[Strings.Name] = nameAttribute;
                                    }

                                    string settingsAttribute = editor.GetAttributeByName("SETTINGS") as string;
                                    if (!string.IsNullOrEmpty(settingsAttribute))
                                    {
                                        properties[Strings.Settings] = settingsAttribute;
                                    }                                

                                    if (channel == null)
                                    {
                                        channel = new MediaChannel(Lorvitor.ComponentModel.MediaType.Video, 0);
                                        mediaChannels.Add(channel);
                                    }

                                    if (channel != null)
                                    {
                                        // Each part keeps its own file, start, duration and
                                        // properties, and the file is recorded as belonging to the
                                        // recording.
                                        IMediaPart part = new EVRALIXMediaPart(filename, start, duration, properties);
                                        channel.Parts.Add(part);

                                        AddFile(filename);
                                    }
                                }
                            }
                            finally
                            {
                                ((IDisposable)editor).Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            _refLog.Error("Error loading video file: " + System.IO.Path.GetFileName(filename), ex);
                        }
                    }
                    
                }                   
            }
        }

        /// <summary>
        /// Returns true at the first TITLE attribute, compared without regard to case, whose
        /// non-empty string value equals the recording name; null attributes and empty titles are
        /// skipped, and no match gives false.
        /// </summary>
        private bool LoadVideoAttribute(string recordingName, MetadataEditor editor)
        {
            for (int idx = 0; idx < editor.Count; idx++)
            {
                MetadataAttribute attribute = editor[idx];
                if (attribute != null)
                {
                    if (String.Compare(attribute.Name, "TITLE", StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        string title = attribute.Value as string;
                        if (!string.IsNullOrEmpty(title))
                        {
                            if (String.Compare(recordingName, title, StringComparison.CurrentCultureIgnoreCase) == 0)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Load any scorings from the marker files of this recording.
        /// </summary>
        /// <param name="scorings">Collection of scorings to add any scorings to.</param>
        /// <param name="signals">Collection of loaded signals.</param>
        public void LoadMarkers(ref IScorings scorings, ref ISignals signals)
        {
            string[] filenames;
            // The sensor type passed to the scoring reader comes from the first loaded signal, or
            // SignalType.Empty when no signals are loaded yet.
            SignalType sensor = (signals.Count > 0) ? signals[0].Info.Type : SignalType.Empty;
            IRecordingInfo info = this.Info;

            // Load marker files
            filenames = ScanFiles(info, Strings.EVRALIX_DOTVALU);
            // Sorting the whole list replaces the per-digit grouping that ScanFiles builds, so
            // files are read in plain name order.
            Array.Sort(filenames);

            if (filenames.Length > 0)
            {
                foreach (string filename in filenames)
                {
                    try
                    {
                        // Each marker file is read with _timeOffset as it stands now, and the call
                        // blocks until scorings.Load completes; a failing file is logged and does
                        // not stop the others.
                        EvralixScoringReader reader = new EvralixScoringReader(filename, sensor, _timeOffset);
                        scorings.Load(reader, System.Threading.CancellationToken.None).Wait();
                        this.AddFile(filename);
                    }
                    catch (Exception ex)
                    {
                        _refLog.Error(Strings.EVRALIX_SIGNALLOAD, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Load any parameters from the raw data files of this recording.
        /// </summary>
        /// <param name="signals">Collection of signals to load.</param>
        public void LoadParameters(ref ISignals signals)
        {
            string[] filenames;
            // Only when the collection starts empty is the time offset derived from the parameter
            // signals; otherwise the offset computed earlier, e.g. by LoadWaveforms, is kept.
            bool bSetStart = false;

            if (signals.Count == 0)
                bSetStart = true;

            Signals signalParams;
            IRecordingInfo info = this.Info;

            // Load Parameter files
            //
            filenames = ScanFiles(info, Strings.EVRALIX_DOTPARAM);
            Array.Sort(filenames);
            if (filenames.Length > 0)
            {
                // Parameters from all files are collected in a separate collection first and are
                // appended only after every file has been tried.
                signalParams = new Signals();
                foreach (string filename in filenames)
                {
                    try
                    {
                        EvralixFileReader.LoadParameters(filename, signalParams, ref _initialized);
                        this.AddFile(filename);
                    }
                    catch (Exception)
                    {
                        _refLog.Error(Strings.EVRALIX_FILEREADER + System.IO.Path.GetFileName(filename));
                    }
                }
                foreach (Signal sp in signalParams)
                    signals.Add(sp);
            }

            if (bSetStart && signals.Count > 0)
            {
                // The offset is the local-time conversion of the start minus the start itself,
                // e.g. +2 h for a UTC start in a zone two hours ahead at that instant.
                _timeOffset = TimeZone.CurrentTimeZone.ToLocalTime(signals.StartTime) - signals.StartTime;
            }

            // Runs even when no parameter files exist, so sessions already in the collection also
            // receive the current offset.
            UpdateLocalTime(ref signals);
        }

        public void LoadWaveforms(ref ISignals signals)
        {
            IRecordingInfo info = this.Info;

            // load in each of the waveform files.                        
            for (int i = 1; i < 16; i++)
            {
                // Waveform channels 1 to 15 are searched by hexadecimal suffix, e.g. i = 10 gives
                // "*A" and i = 15 gives "*F"; the channel number becomes the signal ID.
                string fileroot = string.Format("*{0:X}", i);
                string[] filenames = ScanFiles(info, fileroot);
                if (filenames.Length > 0)
                {
                    LoadWaveform(filenames, fileroot, ref signals, i);
                }

                // A second pattern with a trailing "__" is searched for each channel, and its
                // matches are loaded as a separate signal with the same ID.
                string altFileRoot = fileroot + "__";
                filenames = ScanFiles(info, altFileRoot);
                if (filenames.Length > 0)
                {
                    LoadWaveform(filenames, altFileRoot, ref signals, i);
                }               
            }

            if (signals.Count > 0)
            {
                // Unlike LoadParameters, this always recomputes the offset when any signal exists,
                // using the start of the whole collection.
                _timeOffset = TimeZone.CurrentTimeZone.ToLocalTime(signals.StartTime) - signals.StartTime;
            }

            UpdateLocalTime(ref signals);
        }

        
        /// <summary>
        /// Writes _timeOffset into every session that supports ISessionTimeOffset and then updates
        /// each signal's sessions so their start and stop times reflect it; sessions of other types
        /// keep their values.
        /// </summary>
        private void UpdateLocalTime(ref ISignals signals)
        {
            foreach (ISignal signal in signals)
            {
                foreach (ISession session in signal.Sessions.Items)
                {
                    if (session is ISessionTimeOffset)
                        ((ISessionTimeOffset)session).ExtraTime = _timeOffset;
                }
                signal.Sessions.Update();
            }
        }

        /// <summary>
        /// Runs one search per digit from 2 to 6, each pattern built from the recording name, a
        /// wildcard, the given extension and that digit; each search result is sorted and appended
        /// in digit order.
        /// </summary>
        private string[] ScanFiles(IRecordingInfo info, string extension)
        {
            string[] names;
            List<string> results = new List<string>();

            for (int i = 2; i <= 6; i++)
            {
                string path = StringDecoder.LookUpString(2056493803) + info.Storage.RecordingName + "*" + extension + StringDecoder.LookUpString(2056493721) + i.ToString() + "*.*";
                names = FileReader.FindFiles(info.Storage.Directory, path);
                Array.Sort(names);
                results.AddRange(names);
            }

            string[] files = new string[results.Count];
            results.CopyTo(files, 0);

            return files;
        }


        private void LoadWaveform(string[] filenames, string fileRoot, ref ISignals signals, int signalID)
        {
            try
            {
                // All files of one channel are handed to the reader together and yield at most one
                // signal; the files are recorded only when a signal results, and an exception is
                // logged so the other channels still load.
                Signal sig = EvralixFileReader.LoadSignal(filenames, fileRoot, signalID);
                if (sig != null)
                {
                    signals.Add(sig);

                    // list all files loaded.
                    this.AddFiles(filenames);
                }
            }
            catch (Exception ex)
            {
                _refLog.Error(Strings.EVRALIX_SIGNALLOAD, ex);
            }
        }

        /// <summary>
        /// Checks a file found for the id in the folder: it must be at least 20 bytes long and its
        /// header ID must be one of three accepted values.
        /// </summary>
        public static bool IsEVRALIXRecording(string path, string id)
        {
            try
            {
                string[] names = Directory.GetFiles(path, id + StringDecoder.LookUpString(2056493660));

                if (names.Length > 0)
                {
                    BinaryReader reader = null;
                    try
                    {
                        string filename = names[0];
                        // A first match whose name ends in the literal text "P##" is passed over
                        // in favour of the second match; with no second match the folder is
                        // rejected.
                        if (filename.EndsWith("P##"))
                        {
                            if (names.Length > 1)
                                filename = names[1];
                            else
                                return false;
                        }
                        reader = FileReader.GetFileReader(filename);

                        if (reader.BaseStream.Length < 20) // even an empty parameter file will be larger than this.
                            return false;

                        long position = 0;
                        // The header is read from offset 0; a null header means the folder is not
                        // accepted.
                        EVRALIXFileHeader header = EvralixFileReader.ReadFileHeader(reader, ref position, true);
                        if (header != null)
                        {
                            // Only these three header IDs count as a EVRALIX parameter file.
                            if (header.ID == "PARAMUA" ||
                                header.ID == "PARAMUC" ||
                                header.ID == "PARAOECD")
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }
                else
                    return false;
            }
            catch { }
            // Any error, including a missing folder, means it is not a EVRALIX recording.
            return false;
        }

        #region Protected methods



        /// <summary>
        /// Gets whether the scanned file type is supported by the generic DataEngine.
        /// </summary>
        public override bool IsNativeFormat
        {
            get { return false; }
        }

        /// <summary>
        /// Specifies the version of this file type.
        /// </summary>
        public override Version Version { get { return new Version(2, 0, 0); } }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the recording start time from the given file.
        /// </summary>
        /// <param name="filename">File to read the start time from.</param>
        private void InitFileData(string filename)
        {
            // A null or empty file name leaves RecordingStart unchanged.
            if (!String.IsNullOrEmpty(filename))
            {
                BinaryReader reader = null;
                try
                {
                    reader = FileReader.GetFileReader(filename);

                    long index = 0;
                    // The header is read first because it moves index to the tri-define record and
                    // supplies the version that record is parsed with.
                    EVRALIXFileHeader header = EvralixFileReader.ReadFileHeader(reader, ref index, true);

                    if (header != null)
                    {
                        // read off the time.
                        EVRALIXTridefine data = EvralixFileReader.ReadTridefine(reader, ref index,
                            true, (int)header.Version);
                        //
                        // adjust the time.
                        //
                        TimeSpan span = TimeZone.CurrentTimeZone.ToLocalTime(data.Time) - data.Time;
                        // Adding the local-minus-stored difference gives the start in local time,
                        // e.g. 08:00 in a zone one hour ahead becomes 09:00; on failure the error
                        // is logged and RecordingStart is left as it was.
                        _recordingInfo.RecordingStart = data.Time + span;
                    }
                }
                catch (Exception ex)
                {
                    _refLog.Error(Strings.EVRALIX_DATATIME, ex);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
        }

        private void InitRecordingInfo()
        {
            string fullpath;

            IRecordingStorage info = _recordingInfo.Storage;
            // The full path is kept as the fallback if extracting the file name throws.
            fullpath = info.FullPath;

            try
            {
                IRecordingStorage location = _recordingInfo.Storage;
                fullpath = System.IO.Path.GetFileNameWithoutExtension(location.FullPath);
            }
            catch { }

            // The ID joins the recording name and the file name without extension, e.g. name "R1"
            // and a path ending in "R1.ABC" give "R1-R1".
            _recordingInfo.RecID = _recordingInfo.Storage.RecordingName + "-" + fullpath;

            // Flags the recording information as loaded for the base class.
            _isInfoLoaded = true;            
        }

        #endregion
    }
}
