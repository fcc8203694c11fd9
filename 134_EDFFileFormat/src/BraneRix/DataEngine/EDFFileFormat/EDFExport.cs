/*
 * Writes one period of a recording to an EDF or EDF+ file. ExportData chooses a record duration
 * and a sample count per signal, and builds an EDFSignalInfo for each signal. For EDF+ it also
 * appends an annotation signal. WriteHeader then writes the fixed header and the per-signal
 * fields. Each data record that follows holds every signal's 16-bit samples and, for EDF+, that
 * record's annotation text. The _edfPlus flag, fixed in the constructor, selects the header text
 * formats and whether markers are written; Mode is only stored and exposed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.DataEngine.EDFFileFormat
{
    /// <summary>
    /// Written from its callers (the EDF export plugins) and the files beside it (EDFWriterHelper,
    /// EdfSignalHeaderWriter, EdfAnnotationSignal, EDFConstants): writes signals (16-bit samples in data records) and,
    /// for EDF+, the markers as an "EDF Annotations" signal. The compatibility variants are kept as given; no
    /// difference between them is known beyond the EDF+ flag their plugins pass.
    /// </summary>
    public class EDFExport : ExportBase
    {
        public enum Compatibility
        {
            None,
            Alice,
            SomnoStar,
            EVRALIXSleep
        }

        public const string DefaultExtension = ".edf";

        private readonly bool _edfPlus;

        public EDFExport(bool edfPlus, Compatibility compatibility)
        {
            _edfPlus = edfPlus;
            Mode = compatibility;
        }

        public Compatibility Mode { get; }

        /// <summary>
        /// Gives the base class's field writers one EDFSignalInfo, so WriteHeader can call the same
        /// field writer once per signal.
        /// </summary>
        private sealed class HeaderWriter : EdfSignalHeaderWriter
        {
            public HeaderWriter(EDFSignalInfo signal) { Signal = signal; }
            protected override EDFSignalInfo Signal { get; }
        }

        protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<double> progress, CancellationToken token)
        {
            // Null arrays and null entries are dropped first, so signals[i], spr[i] and infos[i]
            // stay aligned for every data signal.
            signals = (signals ?? new ISignal[0]).Where(s => s != null).ToArray();
            var start = period.From;
            var recordDuration = EDFConstants.MinDataBlockDuration;
            // Samples per record are the sampling rate times the record duration, rounded, so a
            // very slow signal can get 0 here.
            var spr = signals.Select(s => (int)Math.Round(s.Info.SamplingRate * recordDuration)).ToArray();
            // a record that would pass the block size limit is cut to one second
            if (spr.Sum() * 2 > EDFConstants.MaxDataBlockSize)
            {
                recordDuration = 1;
                // In the one-second fallback every signal gets at least one sample per record: a
                // 0.2 Hz signal rounds to 0 and is raised to 1.
                spr = signals.Select(s => Math.Max(1, (int)Math.Round(s.Info.SamplingRate))).ToArray();
            }
            // The count is rounded up so a partial tail still gets a record. For example, 95 s
            // with 30 s records gives 4 records, and samples missing at the end are written as
            // physical 0.
            var records = (int)Math.Ceiling(period.Duration.TotalSeconds / recordDuration);

            var infos = new List<EDFSignalInfo>();
            for (int i = 0; i < signals.Length; i++)
                infos.Add(CreateInfo(signals[i].Info, spr[i]));
            EdfAnnotationSignal annotations = null;
            if (_edfPlus)
            {
                // Only markers that start inside [From, To) are kept, sorted by start time. A
                // marker that starts before the period is dropped even if it overlaps the period.
                var inPeriod = (markers ?? new Marker[0]).Where(m => m != null && m.Period.From >= period.From && m.Period.From < period.To).OrderBy(m => m.Period.From).ToArray();
                annotations = new EdfAnnotationSignal(inPeriod, start, recordDuration, 256);
                // The annotation signal is added after the data signals, matching its place at the
                // end of each record and its last position in the header fields.
                infos.Add(annotations);
            }

            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // The header goes first, and its header-size field makes the data start right
                // after it.
                WriteHeader(writer, info, start, records, recordDuration, infos);
                var ascii = Encoding.ASCII;
                // Cancellation is checked only between records.
                for (int r = 0; r < records && !token.IsCancellationRequested; r++)
                {
                    // Each record starts r × recordDuration seconds after the period start.
                    var from = start.AddSeconds(r * recordDuration);
                    for (int i = 0; i < signals.Length; i++)
                    {
                        // ReadSamples may return fewer than spr[i] values, and the rest are
                        // written as 0. Values beyond spr[i] are ignored.
                        var samples = signals[i].ReadSamples(from, TimeSpan.FromSeconds(recordDuration));
                        var gain = infos[i].Gain;
                        var offset = infos[i].EdfOffset;
                        for (int n = 0; n < spr[i]; n++)
                        {
                            var value = n < samples.Length ? samples[n] : 0;
                            // Each physical value is divided by Gain, rounded and shifted by
                            // EdfOffset, then clamped to the digital range before the cast.
                            // Out-of-range values therefore saturate at the range limits instead
                            // of wrapping around as a short.
                            var raw = Math.Round(value / gain) + offset;
                            writer.Write((short)Math.Max(infos[i].DigitalMinimum, Math.Min(infos[i].DigitalMaximum, raw)));
                        }
                    }
                    if (annotations != null)
                        writer.Write(ascii.GetBytes(annotations.BuildRecordText(TimeSpan.FromSeconds(r * recordDuration))));
                    // Progress runs from 1/records up to 1.0, and no report is made when records
                    // is 0.
                    progress?.Report((r + 1.0) / records);
                }
            }
        }

        /// <summary>The signal's EDF header; its physical range is the one the 8-character fields give back.</summary>
        private static EDFSignalInfo CreateInfo(IChannelTemplate template, int samplesPerRecord)
        {
            double min = template.PhysicalMinimum, max = template.PhysicalMaximum;
            // The negated comparison also catches NaN, so an empty, inverted or NaN range falls
            // back to the full 16-bit range.
            if (!(max > min))
            {
                min = short.MinValue;
                max = short.MaxValue;
            }
            // The range is rounded through the 8-character header text before the info is built,
            // so the info holds the values a reader parses back from the file.
            min = Field(min);
            max = Field(max);
            // The digital range is the full short range, and the transducer and prefiltering texts
            // stay empty.
            return new EDFSignalInfo(template.Label ?? string.Empty, string.Empty, template.Unit ?? string.Empty, min, max, short.MinValue, short.MaxValue,
                string.Empty, samplesPerRecord, string.Empty, double.NaN, double.NaN);
        }

        private static double Field(double value)
        {
            // The value is formatted, cut to at most 8 characters and parsed back. For example, a
            // text of 3.14159265 becomes 3.141592 by truncation, not rounding.
            return DoubleUtils.LocaleIndependentDouble(DoubleUtils.DoubleValueToString(value).TakeMax(8).Trim());
        }

        private void WriteHeader(BinaryWriter writer, IRecordingInfo info, DateTime start, int records, double recordDuration, List<EDFSignalInfo> infos)
        {
            var ascii = Encoding.ASCII;
            // The fixed fields add up to 8+80+80+8+8+8+44+8+8+4 = 256 bytes.
            EDFWriterHelper.WriteString(writer, "0", 8, ascii);
            EDFWriterHelper.WriteString(writer, PatientField(info?.SubjectInfo), 80, ascii);
            EDFWriterHelper.WriteString(writer, RecordingField(info, start), 80, ascii);
            // Invariant culture keeps the dot separators and digits independent of the machine
            // locale.
            EDFWriterHelper.WriteString(writer, start.ToString("dd.MM.yy", CultureInfo.InvariantCulture), 8, ascii);
            EDFWriterHelper.WriteString(writer, start.ToString("HH.mm.ss", CultureInfo.InvariantCulture), 8, ascii);
            // The header size is 256 bytes plus 256 per signal. For example, 3 data signals plus
            // the annotation signal give 4 infos and 1280 bytes.
            EDFWriterHelper.WriteString(writer, (256 * (infos.Count + 1)).ToString(CultureInfo.InvariantCulture), 8, ascii);
            // Plain EDF leaves the reserved field blank. EDF+ writes the contiguous identifier
            // because records follow one another without gaps.
            EDFWriterHelper.WriteString(writer, _edfPlus ? EDFConstants.EdfPlusContiguousIdentifier : string.Empty, 44, ascii);
            EDFWriterHelper.WriteString(writer, records.ToString(CultureInfo.InvariantCulture), 8, ascii);
            EDFWriterHelper.WriteString(writer, DoubleUtils.DoubleValueToString(recordDuration), 8, ascii);
            EDFWriterHelper.WriteString(writer, infos.Count.ToString(CultureInfo.InvariantCulture), 4, ascii);

            // These are the ten per-signal fields in the order EDF lays them out.
            var fields = new Action<HeaderWriter, BinaryWriter>[]
            {
                (h, w) => h.WriteLabel(w), (h, w) => h.WriteTransducerPadding(w), (h, w) => h.WritePhysicalDimension(w),
                (h, w) => h.WritePhysicalMinimum(w), (h, w) => h.WritePhysicalMaximum(w), (h, w) => h.WriteDigitalMinimum(w),
                (h, w) => h.WriteDigitalMaximum(w), (h, w) => h.WritePrefilteringPadding(w), (h, w) => h.WriteSamplesPerRecord(w),
                (h, w) => h.WriteReservedPadding(w)
            };
            var headers = infos.Select(i => new HeaderWriter(i)).ToArray();
            // each field for all signals before the next field
            foreach (var field in fields)
                foreach (var header in headers)
                    field(header, writer);
        }

        /// <summary>EDF+: "code sex birthdate name" (X where unknown); EDF: the subject's name.</summary>
        private string PatientField(ISubjectInfo subject)
        {
            // Plain EDF takes the subject's name as given, or empty.
            if (!_edfPlus)
                return subject?.FullName ?? string.Empty;
            if (subject == null)
                return "X X X X";
            var sex = subject.Gender == GenderType.Male ? "M" : subject.Gender == GenderType.Female ? "F" : "X";
            // A birth date of 5 March 1970 becomes 05-MAR-1970, and a missing date becomes X.
            var birth = subject.DateOfBirth?.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture).ToUpperInvariant() ?? "X";
            // Word keeps the four subfields separated by single spaces; for example, "First Last"
            // becomes First_Last.
            return string.Join(" ", Word(subject.ID), sex, birth, Word(subject.FullName));
        }

        /// <summary>EDF+: "Startdate dd-MMM-yyyy admincode technician equipment"; EDF: the recording id.</summary>
        private string RecordingField(IRecordingInfo info, DateTime start)
        {
            if (!_edfPlus)
                return info?.RecID ?? string.Empty;
            // The admin code is the recording ID, the technician is the technician's full name,
            // and the equipment is always X.
            return string.Join(" ", "Startdate", start.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture).ToUpperInvariant(), Word(info?.RecID),
                Word(info?.TechnicianInfo?.FullName), "X");
        }

        private static string Word(string text)
        {
            // Null or blank text becomes X. Otherwise only spaces become underscores, and other
            // whitespace such as tabs stays.
            return string.IsNullOrWhiteSpace(text) ? "X" : text.Trim().Replace(' ', '_');
        }
    }
}
