/*
 * Turns one scanned group of EDF files into a recording. The constructor records the files, builds
 * a scoring reader over all of them, and reads subject and start time from the first file's
 * header. It then sets a recording ID. OnLoadSignals checks the license and loads each file's
 * non-annotation signals. Signals from the first file are taken as they are, and matching signals
 * from later files get their sessions merged in. Scorings load last, from the same file list. The
 * BinaryReaders opened by LoadFile stay open inside the sessions until those sessions are
 * disposed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine.Mapping;

namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFScanResult : ScanResult
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(EDFScanResult));
        private readonly IScoringReader _scoreReader;
        /// <summary>
        /// Cleared after the first file and never set back, so a second OnLoadSignals call on this
        /// instance sends every file through MergeSignals.
        /// </summary>
        private bool FirstFile = true;

        public override bool IsFolderBased
        {
            get { return false; }
        }

        public EDFScanResult(string[] filenames, RecordingStorage info) : base(info)
        {
            AddFiles(filenames);
            _scoreReader = new EdfScoringReader(filenames);
            // OnLoadSubjectInfo contains no await, so its task has already completed when .Result
            // is read. Its exceptions are caught and logged inside it, and in that case
            // SubjectInfo becomes null.
            _recordingInfo.SubjectInfo = OnLoadSubjectInfo().Result;
            // Runs after RecordingStart and subject are set, and keeps any RecID already present
            // in the storage info.
            SetRecordingId();
        }

        protected override string Type
        {
            get { return PluginIDAndName.EDFPlus_ID; }
        }

        protected override async Task<SubjectInfo> OnLoadSubjectInfo()
        {
            // With no storage path or no files, no subject info is produced.
            if (Info == null || Info.Storage.FullPath.IsNullOrWhiteSpace() || Files == null || Files.Length == 0)
                return null;

            BinaryReader reader = null;
            try
            {
                reader = FileReader.GetFileReader(Files[0], false);

                EDFHeader header = EDFLoader.LoadHeader(reader);
                // These are fallbacks: the raw patient field as first name and the raw recording
                // field as ID. LoadSubject replaces them when the patient field has 3 or 4
                // space-separated parts.
                SubjectInfo si = new SubjectInfo()
                {
                    FirstName = header.PatientID,
                    ID = header.RecordingID
                };
                _recordingInfo.RecordingStart = header.StartTime;
                LoadSubject(header.PatientID, si);
                LoadRecorder(header.RecordingID, si);

                return si;
            }
            catch (Exception ex)
            {
                log.Error("LoadSubjectID", ex);
            }
            finally { reader?.Close(); }

            return null;
        }

        private void LoadRecorder(string recorder, SubjectInfo info)
        {
            // Only a field with exactly five space-separated parts is used, and part 0 is ignored.
            // Consecutive spaces create empty parts and change the count. Example: "A B C D_E F"
            // gives notes with B and C under the two headings, technician name "D E", and
            // technician notes "F".
            string[] o = recorder.Split(' ');
            if (o.Length != 5)
                return;
            
            StringBuilder notes = new StringBuilder();
            notes.AppendLine(Strings.Scoring_Derm);
            notes.AppendLine(o[1]);
            notes.AppendLine();
            notes.AppendLine(Strings.Scoring_Pat);
            notes.AppendLine(o[2]);
            notes.AppendLine();

            info.Notes = notes.ToString();
            // These write to the recording's technician info, not to the SubjectInfo passed in.
            Info.TechnicianInfo.FullName = o[3].Replace('_', ' ');
            Info.TechnicianInfo.Notes = o[4].Replace('_', ' ');
        }

        private static void LoadSubject(string subject, SubjectInfo info)
        {
            string[] o = subject.Split(' ');
            // Any other part count leaves the fallback values from OnLoadSubjectInfo in place.
            switch (o.Length)
            {
                // Three parts means no ID is present: gender, birth date, name. Example: "M x
                // First_Last" sets gender from "M" and name "First Last", and clears the fallback
                // ID.
                case 3:
                    info.ID = string.Empty;
                    info.Gender = EDFLoader.ParseGender(o[0]);
                    info.DateOfBirth = EDFLoader.ParseBirthDate(o[1]);
                    info.SetFullName(o[2].Replace('_', ' '));
                    break;
                // Four parts puts the ID first, then gender, birth date and name.
                case 4:
                    info.ID = o[0];
                    info.Gender = EDFLoader.ParseGender(o[1]);
                    info.DateOfBirth = EDFLoader.ParseBirthDate(o[2]);
                    info.SetFullName(o[3].Replace('_', ' '));
                    break;
            }
        }

        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
#pragma warning disable CS0618
            // Without the license, nothing is loaded and a LicenseException is thrown.
            if (!LicenseManagerProxy.Instance.CheckLicense(LicenseProducts.Recodaq))
                throw new LicenseException(GetType(), this, Strings.EDFLicenseMissing);
#pragma warning restore CS0618
            base.OnLoadSignals(ref scorings, ref signals);

            foreach (string filename in Files)
            {
                ISignals loadableSignals = new Signals();
                LoadFile(filename, loadableSignals);
                if (FirstFile)
                {
                    signals.AddRange(loadableSignals);
                    FirstFile = false;
                }
                else
                {
                    // Later files are treated as continuations: new sessions are added to signals
                    // that already match.
                    MergeSignals(signals, loadableSignals);
                }
            }
            // Annotations are read through the scoring reader built over all files, not from the
            // "EDF Annotations" signals, which LoadFile skips.
            scorings.Load(_scoreReader, System.Threading.CancellationToken.None);
        }

        private static void MergeSignals(ISignals signals, ISignals by)
        {
            foreach (ISignal signal in by)
            {
                if (!signals.Contains(signal))
                {
                    signals.Add(signal);
                }
                else
                {
                    // The existing signal in the collection receives the new sessions, and the
                    // incoming signal object itself is dropped.
                    ISignal ss = signals.HasSignal(signal);
                    foreach (ISession session in signal.Sessions.Items)
                    {
                        try
                        {
                            ((Sessions)ss.Sessions).Add(session);
                        }
                        catch (Exception ex)
                        {
                            // A session that cannot be added is logged, and the rest of the
                            // sessions are still tried.
                            log.Error(@"Could not add EDF-file to signal collection", ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Could be part two,three etc. of the whole signal or something else but we will consider ot the same signal for now
        /// </summary>
        private void LoadFile(string filename, ISignals signals)
        {
            // Not closed here: EDFSessionReader keeps this reader, and every session of this file
            // reads samples through it later.
            BinaryReader reader = FileReader.GetFileReader(filename, false);
            try
            {
                var header = EDFLoader.LoadHeader(reader);
                // One reader is shared by all signals of this file.
                EDFSessionReader edfReader = new EDFSessionReader(reader, header);

                int index = 0;
                foreach (EDFSignalInfo info in header.Signals)
                {
                    // The annotation channel carries no samples to display, so it gets no
                    // EDFSignal.
                    if (string.Equals(info.Label, "EDF Annotations", StringComparison.OrdinalIgnoreCase))
                        continue;

                    var st = SignalType.Parse(info.Label);
                    var type = SignalMarkerMapper.Instance.MapSignalType(st, Lorvitor.CommonStrings.LorvitorNames.Recodaq);
                    ChannelTemplate t = new ChannelTemplate()
                    {
                        Format = DataFormat.Int16,
                        Scale = info.UnitScaling * info.Gain,
                        Offset = 0d,
                        SamplingRate = header.Duration > 0 ? info.NumberOfSamplesInDataRecord / header.Duration : 0,
                        Type = type,
                        Label = SignalMarkerMapper.Instance.MapSignalLabel(st, info.Label, Lorvitor.CommonStrings.LorvitorNames.Recodaq),
                        Unit = info.Unit,
                        Name = Lorvitor.CommonStrings.LorvitorNames.Recodaq
                    };
                    //If unit not extracted from file use default unit
                    if (t.Unit == "UV*")
                        t.Unit = "µV";

                    EDFSignal signal = new EDFSignal(t);
                    signal.AddFileEntry(edfReader, header, info, index);
                    signals.Add(signal);
                    index++;
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to parse EDF-file", ex);
            }
        }

        public override bool IsNativeFormat
        {
            get { return false; }
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        private void SetRecordingId()
        {
            // An ID that is already set is never overwritten.
            if (!string.IsNullOrEmpty(_recordingInfo.RecID)) return;

            FileInfo fi = new FileInfo(_recordingInfo.Storage.FullPath);
            if (!fi.Exists)
            {
                _recordingInfo.RecID = _recordingInfo.Storage.RecordingName;
                return;
            }

            // Example: recording name "night", a 1048576-byte file and extension ".edf" give
            // "night_1048576.edf".
            _recordingInfo.RecID = _recordingInfo.Storage.RecordingName + "_" + fi.Length + System.IO.Path.GetExtension(_recordingInfo.Storage.FullPath);
        }
    }
}
