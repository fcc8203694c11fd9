/*
 * Writes signals to a binary file made of a tag-length-value header followed by fixed-duration
 * data segments. ExportData opens the file, picks the time range and calls the header writer. That
 * writer records the start time, a placeholder segment count and one channel block per signal, and
 * fills chanstructs with a reader and scaling values for each channel. The segment loop then reads
 * every channel segment by segment and packs the samples as 16-bit integers. The segment count is
 * known only at the end, so its file position is remembered and the value is patched in last,
 * which means these calls must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BraneRix.ComponentModel;
using System.IO;

namespace BraneRix.DataEngine.LorvitorFileFormat
{
    public class LorvitorExport : ExportBase
    {
        /// <summary>
        /// One entry per exported channel, built while the channel blocks are written and consumed
        /// in the same order by the segment loop; it is cleared at the start of each export.
        /// </summary>
        private readonly List<ReaderConfig> chanstructs;
        /// <summary>
        /// Number of segments written so far; it becomes the value patched into tag 3.
        /// </summary>
        private int dateCount;
        /// <summary>
        /// Stream offset of the 4-byte value of tag 3, recorded right after that tag is written.
        /// </summary>
        private long _dateCountPos;

        public LorvitorExport()
        {
            chanstructs = new List<ReaderConfig>();
        }

        /// <summary>
        /// Exports data to a file
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <param name="info">data to write</param>
        /// <param name="period">interval to export</param>
        protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period)
        {
            FileStream fs = null;
            try
            {
                // Resetting both lets one exporter run several exports without leftover channels
                // or counts.
                dateCount = 0;
                chanstructs.Clear();
                fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryWriter writer = new BinaryWriter(fs);

                // The whole span of the signals is the default; a non-null period overrides both
                // ends.
                DateTime from = signals.GetStartTime();
                DateTime to = signals.GetStopTime();
                if (period != null)
                {
                    from = period.From;
                    to = period.To;
                }

                WriteData(writer, info, signals, from, to);
                // Must follow WriteData: it seeks back into the header, so anything written after
                // it would overwrite header bytes instead of appending.
                WriteNumberOfDates(writer);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        private void WriteNumberOfDates(BinaryWriter writer)
        {
            // Seeks to the placeholder written by Write(3, 0, ...) and overwrites its 4 bytes with
            // the final count; the file length is unchanged.
            writer.BaseStream.Seek(_dateCountPos, SeekOrigin.Begin);
            writer.Write(dateCount);
        }

        private void WriteDataSegment(BinaryWriter writer, ISignal[] signals, DateTime fromtime, DateTime totime)
        {
            if (writer != null)
            {
                if (chanstructs.Count > 0)
                {
                    DateTime start = fromtime;
                    // Every segment covers the same duration, so each pass advances start by one
                    // fixed step and reads the same number of samples per channel.
                    double dur = GetDataSegmentDuration(signals);
                    TimeSpan ts = TimeSpan.FromSeconds(dur);

                    double lastPercent = 0;
                    // Stops at the end time or as soon as the base class's _runExport flag turns
                    // false; a cancelled export still gets its segment count patched by
                    // ExportData.
                    while (start<totime && _runExport)
                    {
                        long index;
                        double[] data;

                        foreach (var chanstruct in chanstructs)
                        {
                            // The value stored with SetChannelIndex is the segment's sample count
                            // (duration times sampling rate), and here it is passed as the length
                            // for ReadSamples.
                            index = chanstruct.GetReader().DateToSampleIndex(start);
                            data = chanstruct.GetReader().ReadSamples(index, chanstruct.GetChannelIndex(), ReadOptions.ScaleValues);

                            // The argument order matches how WriteChannels stored the values:
                            // SetScaleFactor holds the offset and SetOffset holds the gain, so
                            // WriteData receives offset then gain.
                            WriteData(data, chanstruct.GetScaleFactor(), chanstruct.GetOffset(), writer);
                        }
                        
                        start += ts;
                        // Counts one segment per pass; all channels of a pass together form that
                        // segment.
                        dateCount++;

                        {
                            TimeSpan test = (start - fromtime);
                            // Fraction of the range done; with a 100 s range and 30 s segments the
                            // values are 0.3, 0.6, 0.9 and 1.2, so the last report can exceed 1.
                            double percent = ((test.TotalSeconds / (totime - fromtime).TotalSeconds));
                            double delta = percent - lastPercent;
                            // Progress is reported only once it has advanced more than one percent
                            // since the last report, which limits UpdateProgress calls on long
                            // exports.
                            if (delta > 0.01)
                            {
                                this.UpdateProgress(percent);
                                lastPercent = percent;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts each sample to a signed 16-bit value as (sample − offset) / gain, rounded, and
        /// writes it low byte first. With a physical range of −100 to 100, offset is 0 and gain is
        /// 200/65534, so 100 maps to 32767 and −100 to −32767.
        /// </summary>
        private static void WriteData(double[] samples, double offset, double gain, BinaryWriter writer)
        {
            int k;
           
            byte[] data = new byte[samples.Length * 2];
            k = 0;
            foreach (var sample in samples)
            {
                double value = sample;
                Int16 svalue;
                // Math.Round uses banker's rounding, so an exact .5 goes to the even neighbour.
                svalue = unchecked((Int16)System.Math.Round((value - offset) / gain));

                // Low byte then high byte, the same little-endian order BinaryWriter uses for its
                // other numeric fields.
                data[k] = unchecked((byte)svalue);
                data[k + 1] = unchecked((byte)(svalue >> 8));
                k += 2;
            }

            writer.Write(data);
        }

        /// <summary>
        /// Stream full LORVITOR file information
        /// </summary>
        /// <param name="writer">output stream</param>
        /// <param name="info">general recording information</param>
        /// <param name="signals">channel information and data</param>
        /// <param name="start">start time of export</param>
        /// <param name="stop">end time of export</param>
        private void WriteData(BinaryWriter writer, IRecordingInfo info,  ISignal[] signals,
            DateTime start, DateTime stop)
        {
            if (writer == null || info == null || signals == null)
                return;

            // header
            writer.Write(System.Text.Encoding.ASCII.GetBytes("DataEngine.System.SignalProperties.File.LorvitorChannelName"));         // signature
            // Version 1 marks this export layout; WriteHeader writes version 2 with a different
            // set of tags.
            writer.Write((byte)1);                                              // version
            // Segment length in seconds, shared by tag 4, each channel's samples-per-segment value
            // and the segment loop.
            double factor = GetDataSegmentDuration(signals);

            // general recording info
            Write(1, "DataEngine.System.SignalProperties.File.FileIdentifier", writer);                    // sampling session
            Write(2, start, writer);                                       // start date
            Write(3, 0, writer);            // number of data segments, filled in after export
            // The int value of tag 3 is the last four bytes written, so subtracting sizeof(int)
            // gives its start.
            _dateCountPos = writer.BaseStream.Position - sizeof(int);
            // The cast truncates; with the default 30 s segment this writes 30.
            Write(4, (int)factor, writer);                                      // sample factor

            WriteChannels(signals, writer, factor, start, stop);

            // Sample data follows immediately after this end marker, with no further framing.
            writer.Write((short)0x0100);   // end header
            WriteDataSegment(writer, signals, start, stop);
        }

        /// <summary>
        /// Writes description of header to output stream
        /// </summary>
        /// <param name="writer">output stream</param>
        /// <param name="header">header to stream</param>
        internal static void WriteHeader(BinaryWriter writer, LorvitorHeader header)
        {
            if (writer == null || header == null)
                return;

            // header
            writer.Write(System.Text.Encoding.ASCII.GetBytes("DataEngine.System.SignalProperties.File.LorvitorChannelName"));         // signature
            writer.Write((byte)2);                                              // version

            // general recording info
            Write(1, header.HASH, writer);                                   // hash
            Write(2, header.StartTime, writer);                            // start date
            // The timestamp is cast to int and stored in a 4-byte field.
            Write(6, (int)header.TimeStamp, writer);                            // header recording timestamp

            if (header.Properties.ValueExists("DataEngine.System.CustomProperties.Comments.CommentKey", typeof(string)))
                Write(5, (string)header.Properties["DataEngine.System.CustomProperties.Comments.CommentKey"], writer);

            if (header.Properties.ValueExists("DataEngine.System.CustomProperties.File.CompleteKey", typeof(string)))
                Write(4097, (string)header.Properties["DataEngine.System.CustomProperties.File.CompleteKey"], writer);
            if (header.Properties.ValueExists("DataEngine.System.CustomProperties.File.LengthKey", typeof(string)))
                Write(4098, (string)header.Properties["DataEngine.System.CustomProperties.File.LengthKey"], writer);

            if (header.Properties.ValueExists("DataEngine.System.CustomProperties.File.AppEndsKey", typeof(string)))
                Write(4099, (string)header.Properties["DataEngine.System.CustomProperties.File.AppEndsKey"], writer);

            if (header.Properties.ValueExists("DataEngine.System.SignalProperties.File.HeaderUniqueSignature", typeof(string)))
                Write(4100, (string)header.Properties["DataEngine.System.SignalProperties.File.HeaderUniqueSignature"], writer);
            if (header.Properties.ValueExists("DataEngine.System.SignalProperties.File.HeaderUniqueHash", typeof(string)))
                Write(4101, (string)header.Properties["DataEngine.System.SignalProperties.File.HeaderUniqueHash"], writer);
            if (header.Properties.ValueExists("DataEngine.System.CustomProperties.File.NameKey", typeof(string)))
                Write(4102, (string)header.Properties["DataEngine.System.CustomProperties.File.NameKey"], writer);
            if (header.Properties.ValueExists("DataEngine.System.CustomProperties.File.VersionKey", typeof(string)))
                Write(4103, (string)header.Properties["DataEngine.System.CustomProperties.File.VersionKey"], writer);


            // channel data
            foreach (var s in header.Signals)
            {
                // Each channel's tags are first written to a memory buffer so that the outer tag
                // 16 can carry their total byte length.
                using (MemoryStream ms = new MemoryStream())
                {
                    BinaryWriter w = new BinaryWriter(ms);
                    Write(32, s.Label, w);                                  // channel name
                    Write(48, s.SignalType, w);                       // signal type
                    Write(64, s.Unit, w);                                 // unit
                    Write(128, s.ChannelNumber, w);                        // channel number
                    Write(144, s.SamplingRate, w);                         // sampling rate
                    Write(80, s.Offset, w);
                    Write(96, s.Scale, w);
                    w.Flush();
                    if (w.BaseStream.Length > 0)
                        Write(16, ms.ToArray(), writer);                    // length of channel data
                }
            }

            writer.Write((short)0x100);   // end header
        }


        /// <summary>
        /// Every Write overload emits the same record: a 2-byte tag, a 2-byte length, then the
        /// value; ints take 4 bytes and doubles take 8.
        /// </summary>
        private static void Write(short tag, int value, BinaryWriter writer)
        {
            writer.Write(tag);
            writer.Write((short)4);
            writer.Write(value);
        }
        private static void Write(short tag, double value, BinaryWriter writer)
        {
            writer.Write(tag);
            writer.Write((short)8);
            writer.Write(value);
        }

        private static void Write(short tag, DateTime value, BinaryWriter writer)
        {
            // Dates are stored as text, so they use the string record with a variable length.
            Write(tag, value.ToCompactISOString(false), writer);
        }

        private static void Write(short tag, string value, BinaryWriter writer)
        {
            // The length field counts UTF-8 bytes, not characters, so non-ASCII text takes more
            // than one byte per character.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(value);
            Write(tag, data, writer);
        }
        private static void Write(short tag, byte[] data, BinaryWriter writer)
        {
            writer.Write(tag);
            writer.Write((short)data.Length);
            writer.Write(data);
        }

        #region DataEngine des

        /// <summary>
        /// Writes one tag-16 block per signal and registers a matching ReaderConfig, so chanstructs
        /// follows the order of signals.
        /// </summary>
        private void WriteChannels(ISignal[] signals, BinaryWriter writer, double factor, DateTime start, DateTime stop)
        {
            if (signals != null && writer != null)
            {
                int count = 0;

                foreach (ISignal s in signals)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        BinaryWriter w = new BinaryWriter(ms);

                        // Tag 32 is left out for a null or empty label; all other channel tags are
                        // always present, so the buffer is never empty.
                        if (!String.IsNullOrEmpty(s.Label))
                            Write(32, s.Label, w);                                  // channel name
                        Write(48, (s.Type).ToString(), w);                       // signal type
                        Write(64, s.Units, w);                                 // unit
                        // count advances for every signal, so the channel number is the signal's
                        // position in the array.
                        Write(128, count, w);                        // channel number
                        // Samples per segment: at 256 Hz and a 30 s segment this is 7680.
                        Write(112, (int)(s.Sessions[0].SamplingRate * factor), w);
                        // Midpoint and step of the physical range: dividing by 0xFFFE (65534)
                        // spreads it over −32767..32767, leaving −32768 unused.
                        double offset = (s.PhysicalMaximum + s.PhysicalMinimum) / 2;
                        double gain = (s.PhysicalMaximum - s.PhysicalMinimum) / 0xFFFE;
                        Write(80, offset, w);
                        Write(96, gain, w);
                        w.Flush();
                        if (w.BaseStream.Length > 0)
                        {
                            Write(16, ms.ToArray(), writer);                    // output length of channel data

                            // prepare data reader
                            ReaderConfig chan = new ReaderConfig();
                            chan.SetChannelIndex((int)(factor * s.Sessions[0].SamplingRate));
                            chan.SetScaleFactor(offset);
                            chan.SetOffset(gain);
                            // Each reader is created over the export range from start to stop.
                            chan.SetReader(new SerialSignalReader(s, start, stop));

                            chanstructs.Add(chan);
                        }
                    }

                    count++;
                }
            }
        }

        /// <summary>
        /// Returns the segment length in seconds: 30, or one sample period if that is longer, which
        /// happens only below 1/30 Hz. Only the first session of each signal is considered.
        /// </summary>
        private static double GetDataSegmentDuration(ISignal[] signals)
        {
            double value = 30;

            foreach (var signal in signals)
            {
                if (signal.Sessions.Count > 0)
                {
                    double segmentDuration = 1.0 / signal.Sessions[0].SamplingRate;
                    value = Math.Max(value, segmentDuration);
                }
            }
            return value;
        }



        #endregion
    }
}
