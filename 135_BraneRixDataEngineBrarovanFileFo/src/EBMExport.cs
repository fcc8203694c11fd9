/*
 * Writes each selected signal to its own binary file in the target folder as a sequence of tagged
 * records. ExportData opens the file and calls WriteHeader, WriteSubjectInformation,
 * WriteSignalInfo and WriteData in that order. Each record is a four-byte ID from EBMDefs, a
 * four-byte payload length, then the payload, all emitted by the private Write overloads through a
 * little-endian BinaryWriter. Samples are stored as 16-bit integers, scaled by the larger absolute
 * physical limit. The instance keeps the file names handed out so far and the period of the
 * running export, which WriteSignalInfo reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
    public class EBMExport : ExportBase
    {
        /// <summary>
        /// Names already handed out by GetExportedName on this instance. It is never cleared, so a
        /// later signal with the same label gets a numbered name instead of overwriting the earlier
        /// file.
        /// </summary>
        private readonly List<String> fileNames;

        /// <summary>
        /// The period of the export in progress.
        /// </summary>
        private Period exportPeriod;

        public EBMExport() : base()
        {
            this.fileNames = new List<string>();
        }

        /// <summary>
        /// Export signals
        /// </summary>
        /// <param name="path"></param>
        /// <param name="info"></param>
        /// <param name="signals"></param>
        /// <param name="markers"></param>
        /// <param name="period"></param>
        /// <param name="progress"></param>
        protected override void ExportData(String path, IRecordingInfo info, ISignal[] signals, Marker[] markers, Period period, IProgress<Double> progress, CancellationToken token)
        {
            // A missing target folder or invalid arguments end the export silently: nothing is
            // written and no progress is reported.
            if (!Directory.Exists(path) || info == null || signals == null || signals.Length == 0 || period == null)
            {
                return;
            }

            // Must be set before any file is written, because WriteSignalInfo counts sessions
            // against this field rather than taking the period as a parameter.
            this.exportPeriod = period;
            Int32 exportedCount = 0;
            foreach (ISignal signal in signals)
            {
                if (token.IsCancellationRequested)
                    break;
                // Null signals and signals without sessions produce no file but still count toward
                // progress, so with four signals the reports are 0.25, 0.5, 0.75 and 1.0.
                if ((signal != null) && (signal.Sessions.Count > 0))
                {
                    FileStream file = null;
                    try
                    {
                        // FileMode.Create replaces any existing file of the same name.
                        file = new FileStream(Path.Combine(path, GetExportedName(signal.Info.Label, 0)), FileMode.Create, FileAccess.Write, FileShare.None);
                        BinaryWriter writer = new BinaryWriter(file, Encoding.UTF8);

                        // A break inside the try leaves the foreach itself; the finally still
                        // closes the partly written file, which stays on disk.
                        if (token.IsCancellationRequested)
                            break;
                        // Records follow in this order: header, subject, signal description, then
                        // a time record and a data record for each session.
                        this.WriteHeader(writer);
                        if (token.IsCancellationRequested)
                            break;
                        this.WriteSubjectInformation(info.SubjectInfo, writer);
                        if (token.IsCancellationRequested)
                            break;
                        this.WriteSignalInfo(signal, writer);
                        if (token.IsCancellationRequested)
                            break;
                        this.WriteData(signal, writer, period, token);
                        if (token.IsCancellationRequested)
                            break;
                    }
                    finally
                    {
                        if (file != null)
                            file.Close();
                    }
                }
                exportedCount++;
                if (progress != null)
                    progress.Report(1.0 * exportedCount / signals.Length);
            }
        }

        private string GetExportedName(string label, int count)
        {
            string result = FileSystemUtils.GetValidFileName(label, string.Empty);
            if (count > 0)
            {
                result += StringTable.Lookup(-1892566395) + Convert.ToString(count);
            }
            // Numbering continues until an unused name is found. The first signal labelled X gets
            // X, the second gets X with the separator and 1, and the third gets X with the
            // separator and 2, because each recursive step tries the next count.
            if (this.fileNames.Contains(result))
            {
                result = this.GetExportedName(label, count + 1);
            }
            this.fileNames.Add(result);
            // A sanitised label already ending in something Path.HasExtension accepts, meaning a
            // dot followed by characters, keeps it and gets no default extension.
            if (Path.HasExtension(result))
            {
                return result;
            }
            return result + StringTable.Lookup(-1892566387);
        }

        #region write out

        private void WriteData(ISignal signal, BinaryWriter writer, Period period, CancellationToken token)
        {
            // At most this many samples are read at a time, so memory per read stays bounded
            // whatever the session length.
            const Int64 maxReadSamples = 10000;
            Int64 tmpReadStart, tmpReadEnd;
            double scale;
            double[] temp;
            tmpReadStart = 0;
            foreach (ISession session in signal.Sessions.FromTimeRange(period.From, period.To, false))
            {
                if (token.IsCancellationRequested)
                    return;

                // limit read to export time period
                tmpReadStart = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(period.From)));
                // Both ends are clamped to the range 0 to NumberOfSamples, so a period extending
                // past either side of the session is cut to the session's own samples.
                Int64 sessionEnd = Math.Max(0, Math.Min(session.NumberOfSamples, session.DateToIndex(period.To)));

                // The payload length is two bytes per sample, cast to UInt32 for the four-byte
                // length field.
                Int64 fileDataLength = (sessionEnd - tmpReadStart) * sizeof(Int16);
                // The time record carries the date of the first exported sample. The data record
                // header follows, and the sample bytes come directly after it with no further
                // framing.
                this.Write(EBMDefs.BrarovanTime, session.IndexToDate(tmpReadStart), writer);

                writer.Write(EBMDefs.BrarovanData);
                writer.Write((UInt32)fileDataLength);

                // we need to calc some scaling for out int16 format
                scale = Math.Max(Math.Abs(signal.Info.PhysicalMaximum), Math.Abs(signal.Info.PhysicalMinimum)) / 32767d;
                // The larger absolute limit is mapped onto 32767. Limits -5 and 10 give 10/32767,
                // about 0.000305, so a value of 10 is stored as 32767. When both limits are zero,
                // the scale is set to 1 to avoid dividing by zero.
                if (scale == 0)
                    scale = 1;

                while (tmpReadStart < sessionEnd)
                {
                    if (token.IsCancellationRequested)
                        return;

                    // This is a count, not an end index. With 25,000 samples left, the loop asks
                    // for 10,000, then 10,000, then 5,000.
                    tmpReadEnd = Math.Min(maxReadSamples, sessionEnd - tmpReadStart);
                    temp = session.ReadSamples(tmpReadStart, tmpReadEnd, ReadOptions.Position);

                    // write the samples
                    this.Write(temp, scale, writer);

                    // update position
                    tmpReadStart += temp.LongLength;

                    // last read? if not try again!
                    if (temp.LongLength == tmpReadEnd)
                        continue;

                    // if not, assume that end of stream was reached
                    break;
                }
            }
        }

        /// <summary>
        /// Packs the values as little-endian Int16 into one buffer and writes it in a single call.
        /// Math.Round rounds halves to even, so 2.5 units become 2.
        /// </summary>
        private void Write(double[] data, double scale, BinaryWriter writer)
        {
            Byte[] buffer = new Byte[data.Length * 2];
            Int32 position = 0;
            foreach (double val in data)
            {
                Int16 i16 = (Int16)Math.Round(val / scale);
                buffer[position] = (Byte)i16;
                buffer[position + 1] = (Byte)(i16 >> 8);
                position += 2;
            }

            writer.Write(buffer);
        }

        private void WriteSignalInfo(ISignal signal, BinaryWriter writer)
        {
            var type=GetSignalType(signal.Info.Type);
            Int32 sessionCount = 0;
            foreach (ISession session in signal.Sessions.FromTimeRange(this.exportPeriod.From, this.exportPeriod.To, false))
                sessionCount++;
            // The cast selects the double overload, so the session count is stored as an
            // eight-byte floating value.
            this.Write(EBMDefs.BrarovanSessionCount, (double)sessionCount, writer);
            this.Write(EBMDefs.BrarovanCalibrationUnit, signal.Info.Unit, writer);
            this.Write(EBMDefs.InputMainType, type.MainType, writer);
            this.Write(EBMDefs.InputSubType, type.SubType, writer);
            this.Write(EBMDefs.InputReference, type.Reference, writer);
            this.Write(EBMDefs.BrarovanChannelName, signal.Info.Label, writer);
            // The rate is taken from the signal's first session, which may lie outside the export
            // period.
            this.Write(EBMDefs.BrarovanDoubleSamplingRate, signal.Sessions[0].SamplingRate, writer);
            double scale = Math.Max(Math.Abs(signal.Info.PhysicalMaximum), Math.Abs(signal.Info.PhysicalMinimum)) / 32767d;
            UInt32 brarovanScale = 1;
            // The gain is expressed in units of 1e-9. A scale of 10/32767 gives 305185 after
            // truncation. Scales of 0.9 or more are written as 1.
            if (scale < .9)
            {
                brarovanScale = (UInt32)(scale / 1e-9);
            }
            this.Write(EBMDefs.BrarovanUnitGain, brarovanScale, writer);
        }

        private static SignalType GetSignalType(SignalType input)
        {
            // Three specific full type names are replaced by other parsed types; any other type is
            // returned unchanged.
            if (input.FullType == StringTable.Lookup(-1892566376))
            {
                return SignalType.Parse(StringTable.Lookup(-1892566417));
            }
            if (input.FullType == StringTable.Lookup(-1892566461))
            {
                return SignalType.Parse(StringTable.Lookup(-1892566438));
            }
            if (input.FullType == StringTable.Lookup(-1892566482))
            {
                return SignalType.Parse(StringTable.Lookup(-1892566523));
            }

            return input;
        }

        private void WriteSubjectInformation(ISubjectInfo info, BinaryWriter writer)
        {
            this.Write(EBMDefs.BrarovanSubjectName, info.FullName, writer);
            this.Write(EBMDefs.BrarovanSubjectID, info.ID, writer);
        }

        private void WriteHeader(BinaryWriter writer)
        {
            Encoding enc = Encoding.ASCII;
            Byte[] temp = new Byte[15];
            // Exactly 15 ASCII bytes of the header text are copied; Encoding.GetBytes throws if
            // the string is shorter.
            enc.GetBytes(StringTable.Lookup(-1892566503), 0, 15, temp, 0);
            writer.Write(temp);
            // After the text come byte 26, a zero byte, and 31 bytes whose first five are 0xFF,
            // making 48 bytes before the version record.
            writer.Write((Byte)(26));
            writer.Write((Byte)(0));
            temp = new Byte[31];
            for (Int32 i = 0; i < 5; i++)
            {
                temp[i] = (Byte)(255);
            }

            writer.Write(temp);
            // 3 << 8 is 768, which puts 3 in the high byte. The cast selects the two-byte
            // overload.
            this.Write(EBMDefs.BrarovanVersion, (UInt16)(3 << 8), writer);
        }

        /// <summary>
        /// The eight-byte payload is a two-byte year, then month, day, hour, minute, second and
        /// hundredths of a second, so 987 ms is stored as 98.
        /// </summary>
        private void Write(UInt32 id, DateTime val, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(8u);
            writer.Write((Int16)(val.Year));
            writer.Write((Byte)(val.Month));
            writer.Write((Byte)(val.Day));
            writer.Write((Byte)(val.Hour));
            writer.Write((Byte)(val.Minute));
            writer.Write((Byte)(val.Second));
            writer.Write((Byte)(val.Millisecond / 10));
        }

        /// <summary>
        /// The length counts the terminating zero byte, so "ab" is written as length 3 followed by
        /// 61 62 00.
        /// </summary>
        private void Write(UInt32 id, String val, BinaryWriter writer)
        {
            Byte[] temp = System.Text.Encoding.UTF8.GetBytes(val);
            writer.Write(id);
            writer.Write((UInt32)(temp.Length + 1));
            writer.Write(temp, 0, temp.Length);
            writer.Write((Byte)0);
        }

        private void Write(UInt32 id, Double val, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(8u);
            writer.Write(val);
        }

        private void Write(UInt32 id, UInt32 val, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(4u);
            writer.Write(val);
        }

        private void Write(UInt32 id, UInt16 val, BinaryWriter writer)
        {
            writer.Write(id);
            writer.Write(2u);
            writer.Write(val);
        }

        #endregion
    }
}
