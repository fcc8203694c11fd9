using BraneRix.ComponentModel;
using System;
using System.IO;
using System.Text;

namespace BraneRix.DataEngine.MIT_BIH_Format16Plugin
{
    /// <summary>
    /// Utilities to export recordings to MIT_BIH File Format
    /// </summary>
    public class MITBIHFormat16Export : ExportBase
    {
        public MITBIHFormat16Export() : base() {
		}

        protected override void ExportData(string path, IRecordingInfo info, ISignal[] signals, IFindResult markers, Period period)
        {
            // The data file is only written after a new header was created; an existing header or
            // an empty signal list skips both files.
            if (TryWriteHEAFile(path, info, signals, period))
            {
                TryWriteDATFile(path, signals, period);
            }         
        }

        private void TryWriteDATFile(string path, ISignal[] signals, Period p)
        {
            string recordName = Path.GetFileNameWithoutExtension(path);

            Period period = PrepareTimeRangeForSignals(p, signals);
            TimeSpan duration = period.Duration;

            // skip empty period
            if (duration.TotalSeconds <= 0)
                return;

            double progress = 0;
            TimeSpan sliceLength = TimeSpan.FromSeconds(10);
            // Each slice advances progress by its share of one signal's duration divided by the
            // signal count; a 60 s period with 2 signals adds 10/60/2 per slice, so the loop's
            // total reaches 1/signals.Length unless the caller scales it.
            double progressOnEachSlice = (1.0 / signals.Length) * sliceLength.TotalSeconds / duration.TotalSeconds;

            int totalSamplingRate = 0;
            foreach (var signal in signals)
            {
                totalSamplingRate += (int)Math.Round(signal.SamplingRate, 0);
            }

            // create buffer holding the interleaved samples of all signals
            short[] buffer = new short[(int)(sliceLength.TotalSeconds * totalSamplingRate)];

            string dataPath = Path.Combine(Path.GetDirectoryName(path), recordName + ".dat");
            // An existing data file is left untouched and nothing further is written.
            if (File.Exists(dataPath))
                return;

            using (var fileStream = new FileStream(dataPath, FileMode.Create, FileAccess.Write))
            {
                TimeSpan offset = TimeSpan.Zero;
                try
                {
                    // The last slice is always written full length, so the data file can extend
                    // past the period end, padded with zeros.
                    while (offset.TotalSeconds < duration.TotalSeconds)
                    {
                        for (int i = 0; i < buffer.Length; i++)
                        {
                            // Cleared on every slice so channels with no single matching session,
                            // or shorter reads near the end, are written as zeros instead of stale
                            // values from the previous slice.
                            buffer[i] = 0;
                        }

                        int channel = 0;
                        foreach (var signalSession in signals)
                        {
                            DateTime sliceStart = period.From + offset,
                                     sliceStop = sliceStart + sliceLength;

                            var signalSliceSession = signalSession.Sessions.FromTimeRange(sliceStart, sliceStop, false);

                            // Only a slice covered by exactly one session is read; a slice
                            // spanning a gap or several sessions stays zero.
                            if (signalSliceSession.Length == 1)
                            {
                                ISession session = signalSliceSession[0];
                                long startIndex = session.DateToIndex(sliceStart);
                                long sampleCount = session.DateToIndex(sliceStop) - startIndex;
                                double[] samples = session.ReadSamples(startIndex, sampleCount, ReadOptions.None);
                                // Maps PhysicalMaximum to 32767, so a sample equal to
                                // PhysicalMaximum becomes full scale; e.g. with a maximum of 5, a
                                // 2.5 sample becomes 16383 after truncation toward zero.
                                double scale = signalSession.PhysicalMaximum / 32767.0;

                                for (int i = 0; i < samples.Length; i++)
                                {
                                    // Interleaves by signal count: sample i of channel c goes to
                                    // index signals.Length * i + c, so with 3 signals, sample 2 of
                                    // channel 1 lands at 7. This layout assumes every signal
                                    // shares one sampling rate; the buffer itself is sized from
                                    // the sum of rounded rates.
                                    buffer[signals.Length * i + channel] = (short)(samples[i] / scale);
                                }
                            }

                            channel++;
                        }

                        byte[] target = new byte[buffer.Length * 2];             // 2 bytes per sample

                        Buffer.BlockCopy(buffer, 0, target, 0, target.Length);

                        fileStream.Write(target, 0, target.Length);

                        offset = offset.Add(sliceLength);

                        progress += progressOnEachSlice;
                        UpdateProgress(progress);
                        // Checked after the slice is written, so a cancelled export leaves a data
                        // file holding whole slices only.
                        if (!IsExporting)
                            return;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }


        private void WriteToFileStream(FileStream writer, double[] samples, ISignal signal, TimeSpan duration)
        {
            
        }

        bool TryWriteHEAFile(string path, IRecordingInfo info, ISignal[] signals, Period p)
        {
            if (File.Exists(path))
                return false;

            if (signals == null || signals.Length <= 0)
                return false;

            StringBuilder sb = new StringBuilder();
            string recordName = Path.GetFileNameWithoutExtension(path);

            /* The first line of the header file specifies the record name, number of signals, sampling 
            * frequency (in samples per second per signal), and the number of sample intervals (per signal) 
            * contained in this record. In addition, the starting time and date of the record may be noted 
            * in this line (e.g., in the sample header file of this appendix, the starting time is given as 
            * 0 seconds after the end of the day, 22 August 1989). (Sample intervals, rather than the actual 
            * times of day, are used to avoid the Y2K problem, since research databases often contain records 
            * extending across centuries. The starting date and time are optional fields, and are ignored by 
            * most programs. However, to be Y2K-compliant, programs should either use all four digits to 
            * express the year, or rely on "day of the year." Also, sample intervals may increase slowly as
            * clock drift accumulates, or discontinuously when a histmem or data collection device is
            * reset. Fortunately, most end users of the database need not be concerned with such details.)
            */
            sb.Append(recordName);
            sb.Append(' ');
            sb.Append(signals.Length.ToString());
            sb.Append(' ');
            // The header carries one frequency, taken from the first signal only.
            sb.Append(Utilities.DoubleValueToString(Math.Round(signals[0].SamplingRate)));
            sb.Append(' ');
            // Sample count is given as 0 here.
            sb.Append('0');
            sb.Append(' ');
            var period = PrepareTimeRangeForSignals(p, signals);

            DateTime startTime = period.From;

            sb.Append(startTime.ToString("HH"));
            sb.Append(':');
            sb.Append(startTime.ToString("mm"));
            sb.Append(':');
            sb.Append(startTime.ToString("ss"));
            sb.Append(' ');
            sb.Append(startTime.ToString("dd"));
            sb.Append('/');
            sb.Append(startTime.ToString("MM"));
            sb.Append('/');
            sb.Append(startTime.ToString("yyyy"));
            sb.AppendLine();
            
            double gainCorrected;
            foreach (ISignal signal in signals)
            {                
                sb.Append(recordName + ".dat");
                sb.Append(' ');
                sb.Append("16");  // 16 Bits per sample
                sb.Append(' ');
                // Header gain in ADC units per mV is the inverse of the data scale times 0.001;
                // with PhysicalMaximum 5 this gives 0.001 * 6553.4 = 6.5534, written as 6.6 after
                // rounding to one decimal.
                gainCorrected = 0.001 * (32767.0 / signal.PhysicalMaximum);
                sb.Append(Utilities.DoubleValueToString(Math.Round(gainCorrected, 1)));
                sb.Append("/mV");
                sb.Append(' ');
                sb.Append("16");  // 16 ADC resolution
                sb.Append(' ');
                sb.Append('0');
                sb.AppendLine();
            }

            if (info != null)
            {
                // SubjectInfo is read without a null check whenever info is present.
                sb.AppendFormat("#Patientname: {0}", info.SubjectInfo.FullName);
                sb.AppendLine();
                sb.AppendFormat("#PatientCode: {0}", info.SubjectInfo.ID);
                sb.AppendLine();
                sb.AppendFormat("#RecordCode: {0}", info.RecID.ToString());
            }

            // Written as ASCII, so non-ASCII characters in subject details are not kept as-is.
            File.WriteAllText(path, sb.ToString(), System.Text.Encoding.ASCII);
            return true;
        }

        private Period PrepareTimeRangeForSignals(Period period, ISignal[] signals)
        {
            Period sp = new Period(signals.GetStartTime(), signals.GetStopTime());
            // Clips the requested period to the span covered by the signals, so the header start
            // time and the data range agree.
            return sp & period;
        }

        private string GetDataPath(string path, int p)
        {
            return string.Format("{0}{1}.m", path, p);
        }
}
}
