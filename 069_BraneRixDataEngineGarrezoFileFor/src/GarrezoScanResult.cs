/*
 * Describes one recording built around a .LST file, either the whole file or one animal group of
 * it, and loads its contents on demand. Each constructor registers the .LST and an associated file
 * and derives a RecID from the recording name and the .LST size. The load hooks then work from the
 * recording's path: signals come from the .LST through GarrezoReader and
 * GarrezoLoader.CreateSignals, parameters and markers from the first sibling file found by
 * extension, and video parts from .POM, .pvl and .jpg files matched against the subject. The
 * groupCode, animal fields and subSignalInfos set at construction steer which data those loaders
 * select.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.GarrezoFileFormat.Media;
using BraneRix.WMVMediaEditor;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents a Garrezo scan result.
    /// </summary>
    public class GarrezoScanResult : ScanResult
    {
        /// <summary>
        /// Represents the sub-signal information used to split the signals.
        /// </summary>
        private SubSignalInfo[] subSignalInfos;

        /// <summary>
        /// Represents the animal number.
        /// </summary>
        private string animalNumber;

        /// <summary>
        /// Represents the animal name.
        /// </summary>
        private string animalName;

        /// <summary>
        /// Represents the group code.
        /// </summary>
        private string groupCode;

        /// <summary>
        /// Represents the name of the parent recording file.
        /// </summary>
        private string filename;

        /// <summary>
        /// Initializes a new instance of the GarrezoScanResult class.
        /// </summary>
        /// <param name="filename">The name of the parent recording .LST file.</param>
        /// <param name="extrafile">The name of an associated file (.ACC or .EKG).</param>
        public GarrezoScanResult(string filename, string extrafile)
            : base(new RecordingStorage(System.IO.Path.GetDirectoryName(filename), filename, System.IO.Path.GetFileNameWithoutExtension(filename)))
        {
            // The first two constructors leave groupCode, animalNumber and animalName null, so
            // groupCode reaches GarrezoLoader and IsValidPomFile as null.
            this.filename = filename;
            subSignalInfos = null;

            // update the recording information
            AddFile(filename);
            // The scanner passes string.Empty here when it found no companion file for the .LST.
            AddFile(extrafile);

            // Builds the RecID in the constructor, so it exists before any load hook of this
            // object is called.
            SetupRecordingInformation(null);
        }

        /// <summary>
        /// Initializes a new instance of the GarrezoScanResult class.
        /// </summary>
        /// <param name="filename">The name of the parent recording .LST file.</param>
        /// <param name="signalInfos">The SignalInformationCollection structure containing the signal information.</param>
        /// <param name="extrafile">The file path and name of which the high frequency signal is stored.</param>
        public GarrezoScanResult(string filename, SubSignalInfo[] signalInfos, string extrafile)
            : base(new RecordingStorage(System.IO.Path.GetDirectoryName(filename), filename, System.IO.Path.GetFileNameWithoutExtension(filename)))
        {
            this.filename = filename;
            // Keeps the caller's array as given; it is handed to GarrezoLoader.CreateSignals in
            // LoadSignalsLst.
            subSignalInfos = signalInfos;

            // update the recording information
            AddFile(filename);
            AddFile(extrafile);

            SetupRecordingInformation(null);
        }

        /// <summary>
        /// The group is appended to the recording name, so each group of one .LST becomes its own
        /// recording: rec.lst with group A is named rec_A. SubGroup trims the group in its
        /// constructor, so no surrounding spaces reach the name.
        /// </summary>
        public GarrezoScanResult(string fileName, SubGroup subGroup, string extrafile) : base(new RecordingStorage(System.IO.Path.GetDirectoryName(fileName), fileName, System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + subGroup.Group))
        {
            this.filename = fileName;
            groupCode = subGroup.Group;
            // SignalInfos returns a new array on each call, so infos added to the SubGroup later
            // do not reach this result.
            subSignalInfos = subGroup.SignalInfos;
            animalNumber = subGroup.AnimalNumber;
            animalName = subGroup.AnimalName;

            // The ID joins number and group literally: animal number 12 and group A give the ID
            // "12 - A)". IsValidPomFile later matches .POM subject names against this ID.
            if (! string.IsNullOrEmpty(this.animalNumber))
                Info.SubjectInfo.ID = animalNumber + " - " + groupCode.ToString() + ")";
            
            // The first name is what LoadMediaFromSource compares with the subject names inside
            // .jpg and .pvl metadata, and what OnLoadSubjectInfo uses for the ID when there is no
            // animal number.
            if (!string.IsNullOrEmpty(subGroup.AnimalName))
                Info.SubjectInfo.FirstName = subGroup.AnimalName;

            // update the recording information
            AddFile(fileName);
            AddFile(extrafile);

            SetupRecordingInformation(subGroup);
        }

        /// <summary>
        /// Represents the log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(GarrezoScanResult));

        /// <summary>
        /// Prepares the recording information.
        /// </summary>
        private void SetupRecordingInformation(SubGroup subGroup)
        {
            // Only fills an empty RecID, so a value already present in _recordingInfo is kept.
            if (string.IsNullOrEmpty(_recordingInfo.RecID))
            {
                // The size starts at zero and stays zero when FileInfo or Length throws, for
                // instance on a missing file; the empty catch lets the RecID still be built.
                long fileSize = 0;

                try
                {
                    var fileInfo = new FileInfo(this.filename);
                    fileSize += fileInfo.Length;
                }
                catch
                {
                }

                // The RecID is a dot, the recording name, then ".{PID=" and the size as eight
                // upper-case hex digits: recording rec_A of 4096 bytes gives
                // ".rec_A.{PID=00001000". The group suffix in the name keeps the subgroups of one
                // .LST apart.
                _recordingInfo.RecID = "." + Info.Storage.RecordingName + ".{PID=" + fileSize.ToString("X8");
                _isInfoLoaded = true;
            }
        }

        /// <summary>
        /// Gets the file type for this result.
        /// </summary>
        protected override string Type
        {
            get
            {
                return GarrezoConstants.FileExtension;
            }
        }

        /// <summary>
        /// Gets a boolean value indicating if this result is based on folders rather than files.
        /// </summary>
        public override bool IsFolderBased
        {
            get { return false; }
        }

        /// <summary>
        /// Loads the markers from a file.
        /// </summary>
        protected override System.Threading.Tasks.Task OnLoadMarkers(TemporaryScorings temporaryScorings, ISignals signals, System.Threading.CancellationToken cancellationToken)
        {
            // the loader fills the scorings the temporary ones wrap
            var scorings = temporaryScorings.Source;
            // Every failure below, including one in the base hook, is logged and not rethrown, and
            // the method still returns a completed task.
            try
            {
                base.OnLoadMarkers(temporaryScorings, signals, cancellationToken);

                var dirName = System.IO.Path.GetDirectoryName(Info.Storage.FullPath);
                var filenameOnly = System.IO.Path.GetFileNameWithoutExtension(Info.Storage.FullPath);
                // QueryExtraFiles lists matches extension by extension, so files[0] comes from the
                // first of ExtExacas, Hrv and Tst that has any file starting with the recording
                // name; File.Exists checks it once more before loading.
                var files = QueryExtraFiles(dirName, filenameOnly, new[] { GarrezoConstants.ExtExacasFileExtension, GarrezoConstants.HrvFileExtension, GarrezoConstants.TstFileExtension });
                if ((files.Length > 0) && File.Exists(files[0]))
                {
                    AddFile(files[0]);
                    // groupCode is null unless this result was built from a SubGroup.
                    GarrezoLoader.LoadScorings(files[0], groupCode, ref scorings, signals);
                }
                else
                {
                    dirName = System.IO.Path.GetDirectoryName(Info.Storage.FullPath);
                    filenameOnly = System.IO.Path.GetFileNameWithoutExtension(Info.Storage.FullPath);

                    // The DAT file is tried only when none of the three preferred extensions
                    // matched, and it is read by the Mdb loader instead.
                    files = QueryExtraFiles(dirName, filenameOnly, new[] { GarrezoConstants.DatFileExtension });
                    if ((files.Length > 0) && File.Exists(files[0]))
                    {
                        AddFile(files[0]);

                        GarrezoLoader.LoadMdbScorings(files[0], groupCode, ref scorings, signals);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with a resource message and not rethrown, so the caller sees
                // no exception.
                log.Error(Res.GarrezoScanResult_CannotLoadScoringMarkerInformation_, ex);
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Query the right filename to load parameters.
        /// </summary>
        private string[] QueryExtraFiles(string path, string prefix, string[] extensions)
        {
            var result = new List<string>();
            foreach(var extension in extensions)
            {
                // Only the given folder is searched, not its subfolders; a missing folder makes
                // Directory.GetFiles throw, which both calling hooks catch.
                var foundFiles = Directory.GetFiles(path, "*" + extension);
                foreach(var file in foundFiles)
                {
                    // Matching is by prefix, ignoring case: for prefix rec, both REC_A.hrv and
                    // record2.hrv qualify. Results keep the order of the extensions array, and
                    // within one extension the order Directory.GetFiles returns.
                    if (System.IO.Path.GetFileNameWithoutExtension(file).ToLower().StartsWith(prefix.ToLower()))
                    {
                        result.Add(file);
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Loads the parameters from a file.
        /// </summary>
        protected override void OnLoadParameters(ref TemporaryScorings scorings, ref ISignals signals)
        {
            // Unlike OnLoadMarkers, the base hook runs outside the try, so its exceptions are not
            // caught here.
            base.OnLoadParameters(ref scorings, ref signals);

            try
            {
                var dirName = System.IO.Path.GetDirectoryName(Info.Storage.FullPath);
                var filenameOnly = System.IO.Path.GetFileNameWithoutExtension(Info.Storage.FullPath);
                // Same file choice as in OnLoadMarkers, so while the folder does not change,
                // parameters and markers come from the same sibling file.
                var files = QueryExtraFiles(dirName, filenameOnly, new[] { GarrezoConstants.ExtExacasFileExtension, GarrezoConstants.HrvFileExtension, GarrezoConstants.TstFileExtension });

                if ((files.Length > 0) && File.Exists(files[0]))
                {
                    AddFile(files[0]);
                    GarrezoLoader.LoadParameterSignals(files[0], groupCode, ref signals);
                }
                else
                {
                    dirName = System.IO.Path.GetDirectoryName(Info.Storage.FullPath);
                    filenameOnly = System.IO.Path.GetFileNameWithoutExtension(Info.Storage.FullPath);

                    // DAT fallback as in OnLoadMarkers, read by the Mdb parameter loader.
                    files = QueryExtraFiles(dirName, filenameOnly, new[] { GarrezoConstants.DatFileExtension });

                    if ((files.Length > 0) && File.Exists(files[0]))
                    {
                        AddFile(files[0]);
                        GarrezoLoader.LoadMdbParameterSignals(files[0], groupCode, ref signals);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and not rethrown, so a failing parameter file does not stop the caller.
                log.Error(Res.GarrezoScanResult_CannotLoadParameters_, e);
            }
        }

        /// <summary>
        /// Loads the media parts from a file.
        /// </summary>
        protected override void OnLoadMedia(ref IMediaChannels mediaChannels)
        {
        	IRecordingInfo recordingInfo = Info;
        	string path = recordingInfo.Storage.Directory;
            // Without the recording folder there is nothing to scan, so no media channel is added.
            if (!Directory.Exists(path))
                return;

            // Each of the three loaders creates at most one video channel of its own, and only
            // once it has a matching part, so a recording ends up with zero to three channels.
            LoadMediaFromPom(path, recordingInfo, mediaChannels);
            LoadMediaFromVideo(path, recordingInfo, mediaChannels);
            LoadMediaFromJpg(path, recordingInfo, mediaChannels);
        }

        private void LoadMediaFromJpg(string path, IRecordingInfo recordingInfo, IMediaChannels mediaChannels)
        {
            LoadMediaFromSource(path, recordingInfo, mediaChannels, "*.jpg");
        }

        private void LoadMediaFromVideo(string path, IRecordingInfo recordingInfo, IMediaChannels mediaChannels)
        {
            LoadMediaFromSource(path, recordingInfo, mediaChannels, "*.pvl");
        }

        private void LoadMediaFromSource(string path, IRecordingInfo recordingInfo, IMediaChannels mediaChannels, string searchPattern)
        {
            // Only the recording folder itself is searched; .POM files, by contrast, are also
            // looked for one level down.
            var files = Directory.GetFiles(path, searchPattern);
            IMediaChannel channel = null;

            log.InfoFormat("Total of {0} JPG files loaded from folder.", files.Length);

            foreach (var file in files)
            {
                try
                {
                    log.Info("Loading file.  " + file);
                    // Files the media loader returns null for are skipped without a log entry.
                    MediaPart part = MediaInfoLoader.LoadInfo(file);
                    if(part == null)
                        continue;

                    if(part.Properties == null)
                        log.Error("Part.Properties == null");

                    // A file is considered only if its properties hold the subject names as a
                    // string array; otherwise it is skipped with a warning.
                    if (part.Properties != null && part.Properties.ValueExists(GarrezoConstants.SubjectName, typeof(string[])))
                    {
                        var subjectsInImage = part.Properties[GarrezoConstants.SubjectName] as string[];
                        log.InfoFormat("Total of {0} subjects found in image.", subjectsInImage.Length);
                        
                        if(subjectsInImage.Length > 0)
                            log.InfoFormat("File: {0}, Subject: {1}", recordingInfo.SubjectInfo.FirstName, subjectsInImage[0]);

                        // file only valid when the filename of the subject is in the filename
                        if(subjectsInImage != null && ! string.IsNullOrEmpty(recordingInfo.SubjectInfo.FirstName) && subjectsInImage.Any(s => String.Equals(s, recordingInfo.SubjectInfo.FirstName, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            // Reaching here needs a non-empty subject first name equal to one of
                            // the image's subject names ignoring case, so "Rex" matches "REX"; the
                            // channel is created on the first such match, so no empty channel is
                            // added.
                            if(channel == null)
                            {
                                channel = new MediaChannel(MediaType.Video, 0);
                                mediaChannels.Add(channel);
                                log.Info("Created channel so we can add parts.");
                            }
                            
                            log.InfoFormat("Adding picture to channel.  Start time: {0}, Stop time: {1}", part.StartTime, part.StopTime);
                            
                            // The part is added as the loader returned it, without the
                            // GarrezoMediaPart time adjustment that .POM parts get.
                            channel.Parts.Add(part);
                            AddFile(file);
                        }
                        else
                            log.Info("File not added since not matching subject.  Subject in file name is: " + recordingInfo.SubjectInfo.FirstName);
                    }
                    else
                        log.Warn("Subject name not found in jpg file properties meta data.");
                }
                catch (Exception e)
                {
                    // A failure on one file is logged and the loop moves on to the next file.
                    log.Error("Error loading data from file:", e);
                }
            }            
        }

        /// <summary>
        /// Loads the media parts from a file.
        /// </summary>
        private void LoadMediaFromPom(string path, IRecordingInfo recordingInfo, IMediaChannels mediaChannels)
        {
            // Immediate subfolders are searched first and the recording folder last; deeper
            // folders are not visited, since GetDirectories lists only one level.
            var directories = new List<string>();
            directories.AddRange(Directory.GetDirectories(path));
            directories.Add(path);

            // One channel is shared across all folders, so every valid .POM lands on the same
            // channel.
            IMediaChannel channel = null;
            foreach (var dir in directories)
            {
                var fileNames = Directory.GetFiles(dir, GarrezoConstants.PomFileWildcard);

                foreach (var fileName in fileNames)
                {
                    try
                    {
                        // The editor is disposed in the finally block even when reading an
                        // attribute throws; the outer catch then logs and skips the file.
                        var editor = new MetadataEditor(fileName);

                        try
                        {
                            if (IsValidPomFile(recordingInfo.SubjectInfo.ID, editor))
                            {
                                // Duration is read as a tick count in 100-nanosecond units and
                                // DateTime as an unsigned integer converted by
                                // SignalUtility.Time_T2DateTime; a non-numeric value throws and
                                // the file is skipped.
                                var duration = TimeSpan.FromTicks(Convert.ToInt64(editor.GetAttributeByName("Duration")));
                                var startTime = Lorvitor.ApplicationModel.SignalUtility.Time_T2DateTime(Convert.ToUInt32(editor.GetAttributeByName("DateTime")));

                                var mediaProperties = new PropertyBag();

                                // video resolution
                                var attributeResolution = editor.GetAttributeByName("IEndResolution") as string;
                                if (!(string.IsNullOrEmpty(attributeResolution)))
                                {
                                    // A resolution such as "640 480" yields Width 640 and Height
                                    // 480; any other number of parts is ignored, while a
                                    // non-numeric part throws and skips the whole file.
                                    var splited = attributeResolution.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (splited.Length == 2)
                                    {
                                        mediaProperties["Width"] = Convert.ToInt32(splited[0]);
                                        mediaProperties["Height"] = Convert.ToInt32(splited[1]);
                                    }
                                }

                                // video type
                                var attributeEncoder = editor.GetAttributeByName("IEncoder3") as string;
                                // Encoder and quality are stored only when present, so these keys
                                // may be absent from the bag.
                                if (!string.IsNullOrEmpty(attributeEncoder))
                                    mediaProperties["Encoding"] = attributeEncoder;

                                // video quality
                                var attributeQuality = editor.GetAttributeByName("IQuality2") as string;
                                if (!(string.IsNullOrEmpty(attributeQuality)))
                                    mediaProperties["Quality"] = attributeQuality;

                                if (channel == null)
                                {
                                    channel = new MediaChannel(MediaType.Video, 0);
                                    mediaChannels.Add(channel);
                                }

                                if (channel != null)
                                {
                                    // GarrezoMediaPart shifts start and stop by the local zone's
                                    // offset at startTime and by a timezone offset set later
                                    // through ITimeZoneDependancy.
                                    var filePart = new GarrezoMediaPart(fileName, startTime, duration, mediaProperties);
                                    channel.Parts.Add(filePart);

                                    AddFile(fileName);
                                }
                            }
                        }
                        finally
                        {
                            ((IDisposable)editor).Dispose();
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the file name, without its folder, goes into the log.
                        log.Error("Error loading media metadata in folder: " + System.IO.Path.GetFileName(fileName), e);
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the .POM is valid against a subject name.
        /// </summary>
        /// <param name="subjectName">The subject name.</param>
        /// <param name="editor">The .POM editor.</param>
        private bool IsValidPomFile(string subjectName, MetadataEditor editor)
        {
            // Walks the attributes and accepts the file on the first SubjectName, in any case,
            // whose non-empty value is contained in the subject ID or in "GR" plus the group code,
            // ignoring case. With ID "12 - A)" a value of 12 matches, and so does 1; with group A,
            // both GRA and A match.
            for (var i = 0; i < editor.Count; i++)
            {
                var attribute = editor[i];

                if (string.Compare(attribute.Name, "SubjectName", StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    var value = attribute.Value as string;
                    var groupTag = "GR" + groupCode;
                    if (!string.IsNullOrEmpty(value))
                        if (subjectName.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0 || groupTag.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0)
                            return true;
                }
            }

            // No SubjectName attribute, or only empty or non-matching ones, rejects the file.
            return false;
        }

        /// <summary>
        /// Loads the signals from the file.
        /// </summary>
        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            // The base hook runs first and outside the try, so only .LST loading errors are caught
            // here.
            base.OnLoadSignals( ref scorings, ref signals );

            try
            {
                // An empty path skips the .LST; an exception while loading it is logged, not
                // rethrown.
                if (!string.IsNullOrEmpty(Info.Storage.FullPath))
                {
                    LoadSignalsLst(Info.Storage.FullPath, ref signals);
                }
            }
            catch (Exception e)
            {
                log.Error(Res.CannotLoadSignals_, e);
            }
        }

        /// <summary>
        /// Loads the raw subject information from a source.
        /// </summary>
        protected override System.Threading.Tasks.Task<SubjectInfo> OnLoadSubjectInfo()
        {
            var location = Info.Storage;
            // Without a recording name the task yields null rather than an empty SubjectInfo.
            if (!string.IsNullOrEmpty(location.RecordingName))
            {
                var subjectInfo = new SubjectInfo();

                var loader = new GarrezoReader();
                // If the .LST cannot be opened, the task still yields a new SubjectInfo with none
                // of its fields set here.
                if (loader.Open(Info.Storage.FullPath, false))
                {
                    // The animal number wins for the ID; without one the current subject first
                    // name is used, which the subgroup constructor set from the animal name when
                    // there was one.
                    if (string.IsNullOrEmpty(animalNumber))
                        subjectInfo.ID = Info.SubjectInfo.FirstName;
                    else
                        subjectInfo.ID = animalNumber;
                    if (!string.IsNullOrEmpty(animalName))
                        subjectInfo.FirstName = animalName;

                    // Besides filling the result, this sets the recording start from the .LST
                    // header on _recordingInfo.
                    subjectInfo.Notes = loader.Header.Comment;
                    _recordingInfo.RecordingStart = loader.Header.StartTime;

                    loader.Close();
                }

                return System.Threading.Tasks.Task.FromResult(subjectInfo);
            }

            return System.Threading.Tasks.Task.FromResult<SubjectInfo>(null);
        }

        /// <summary>
        /// Imports all data signals.
        /// </summary>
        /// <param name="path">The path and filename to use when importing signals.</param>
        /// <param name="signals">The signal collection to add the loaded signals.</param>
        private void LoadSignalsLst(string path, ref ISignals signals)
        {
            var loader = new GarrezoReader();
            var count = signals.Count();
            try
            {
                loader.Open(path);

                // subSignalInfos is null for the first constructor and otherwise comes from the
                // second constructor or the SubGroup.
                GarrezoLoader.CreateSignals(loader, ref signals, subSignalInfos);
            }
            finally
            {
                // The sessions made read through the loader and close it when disposed; when no
                // signal was made, also when loading throws, the file is closed here.
                if (signals.Count() == count)
                    loader.Close();
            }
        }

        /// <summary>
        /// Gets a boolean value indicating if the recording is based on a native BraneRix format.
        /// </summary>
        public override bool IsNativeFormat
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the version this result adheres to.
        /// </summary>
        public override Version Version
        {
            // Reports 2.0.0, the same version GarrezoPlugin reports.
            get { return new Version(2, 0, 0); }
        }
    }
}
