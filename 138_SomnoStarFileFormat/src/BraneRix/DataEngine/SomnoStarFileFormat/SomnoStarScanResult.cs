using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
    /// <summary>
    /// Written from its callers (RecordingScanner creates it for a folder with Project.xml): the reader
    /// of a SomnoStar project folder, joining the part's readers. The folder's layout is in no part; chosen here, in its
    /// plainest form: Project.xml's root holds the attributes Uuid (the "Mixer_&lt;uuid&gt;" scoring files) and Time (the
    /// start's time of day, read by SomnoStarUtils.GetRecordingStartTimeSpan) and the elements Patient (the patient
    /// record, read by PatientRecordReader; its record date is the start's date), StorageMontage and DisplayMontage (the
    /// INI montages SomnoStarTemplateLoader reads) and one Channel element per montage channel, in channel order, naming
    /// its raw file (RawSignalSession: 16-bit samples after a 4-byte header). File names are relative to the folder.
    /// </summary>
    internal sealed class SomnoStarScanResult : ScanResult
    {
        private XmlElement _project;
        private PatientRecordReader _patient;

        public SomnoStarScanResult(IRecordingStorage storage) : base(storage)
        {
        }

        protected override string Type => "SomnoStar";
        public override bool IsNativeFormat => false;
        public override bool IsFolderBased => true;
        public override Version Version => new Version(1, 0, 0);

        private string Dir => _recordingInfo.Storage.Directory;

        private string FileOf(string element)
        {
            var node = _project[element];
            return node == null ? null : System.IO.Path.Combine(Dir, node.InnerText.Trim());
        }

        protected override RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
        {
            var doc = new XmlDocument();
            doc.Load(System.IO.Path.Combine(storage.Directory, "Project.xml"));
            _project = doc.DocumentElement;
            var info = new RecordingInfo(storage) { Type = Type, RecID = _project.GetAttribute("Uuid") };
            var patientFile = _project["Patient"] == null ? null : System.IO.Path.Combine(storage.Directory, _project["Patient"].InnerText.Trim());
            if (patientFile != null && File.Exists(patientFile))
            {
                _patient = new PatientRecordReader(File.ReadAllBytes(patientFile));
                _patient.Parse();
                info.RecordingStart = _patient.RecordDate().Date + SomnoStarUtils.GetRecordingStartTimeSpan(_project.GetAttribute("Time"));
            }
            return info;
        }

        protected override Task<SubjectInfo> OnLoadSubjectInfo()
        {
            if (_patient == null)
                return Task.FromResult((SubjectInfo)null);
            var subject = new SubjectInfo
            {
                FirstName = _patient.FirstName(), MiddleName = _patient.MiddleName(), LastName = _patient.LastName(),
                DateOfBirth = _patient.BirthDate(), Gender = _patient.Gender(), Height = _patient.Height(), Weight = _patient.Weight()
            };
            return Task.FromResult(subject);
        }

        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            var template = SomnoStarTemplateLoader.LoadTemplate(FileOf("StorageMontage"), FileOf("DisplayMontage"));
            var channels = _project.GetElementsByTagName("Channel");
            DateTime start = _recordingInfo.RecordingStart ?? DateTime.MinValue;
            if (template == null)
                return;
            foreach (ChannelTemplate channel in template.Channels)
            {
                if (channel.ChannelNumber >= channels.Count)
                    continue;
                string file = System.IO.Path.Combine(Dir, channels[channel.ChannelNumber].InnerText.Trim());
                if (!File.Exists(file))
                    continue;
                AddFile(file);
                signals.Add(new SessionBoundSignal(channel, new RawSignalSession(new BinaryReader(File.OpenRead(file)), start, channel)));
            }
        }

        protected override Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals, CancellationToken cancellationToken)
        {
            string uuid = _project.GetAttribute("Uuid");
            if (signals.Count > 0 && File.Exists(System.IO.Path.Combine(Dir, "Mixer_" + uuid + ".bin")))
                SomnoStarEventReader.LoadScoring(Dir, uuid, scorings.Source, signals, _recordingInfo.RecordingStart ?? DateTime.MinValue);
            return Task.CompletedTask;
        }
    }
}
