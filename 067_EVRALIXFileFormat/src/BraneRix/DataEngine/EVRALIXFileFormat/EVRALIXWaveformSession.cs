/*
 * Exposes one contiguous run of waveform samples that may span several files. AddFileEntry appends
 * each file's sample range in call order, and ReadSamples maps a requested sample range onto those
 * files and their bursts, reading scaled values through a SignalSampleReader. StartTime adds both
 * the extra time and the time zone offset to the base start, and StopTime follows from the sample
 * count and sampling rate.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    public class EVRALIXWaveformSession : Session, IDisposable, ISessionTimeOffset
    {
        #region Private member variables

        /// <summary>
        /// Scale applied to raw sample values when reading; the info-based constructor derives it
        /// from the full scale and the signal's factor.
        /// </summary>
        double calibration;
        EVRALIXFileEntries files;
        SignalSampleReader reader;
        bool _isMono;
        /// <summary>
        /// Running total of samples across all added files; it is also the start index given to the
        /// next file.
        /// </summary>
        long numberOfSamples = 0;
        TimeSpan _extraTime;
        TimeSpan timeZoneOffset;

        #endregion

        #region Constructors
        internal EVRALIXWaveformSession(double samplingFrequency, DateTime time, double calibration, bool mono, TimeSpan timeZoneOffset)
            : base(time, samplingFrequency, false)
        {
            this._isMono = mono;
            this.numberOfSamples = 0;
            this.calibration = calibration;
            files = new EVRALIXFileEntries();
            this.reader = new SignalSampleReader(mono);

            this.timeZoneOffset = timeZoneOffset;
        }

        /// <summary>
        /// Calibration is FullScale divided by 32766, times the signal's factor, e.g. FullScale 5
        /// and factor 2 give about 0.000305 per raw unit.
        /// </summary>
        internal EVRALIXWaveformSession(EVRALIXWaveformInfo info, double calibrationFactor, bool mono, TimeSpan timeZoneOffset)
            : this(info.SamplingRate, info.Time, (info.FullScale / 32766d) * calibrationFactor, mono, timeZoneOffset) { }

        #endregion

        #region Public methods


        public TimeSpan TimeZoneOffset
        {
            get { return timeZoneOffset; }
            set { timeZoneOffset = value; }
        }

        /// <summary>
        /// Gets the number of samples in the session.
        /// </summary>
        public override long NumberOfSamples { get { return numberOfSamples; } }

        /// <summary>
        /// Reads scaled samples from the session's files.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="length"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // The range is clamped to the session, e.g. with 1000 samples a request for index 990
            // and length 50 reads 10 samples; a request wholly past the end returns an empty
            // array.
            index = Math.Max(0, Math.Min(index, this.NumberOfSamples));
            long end = Math.Min(index + length, this.NumberOfSamples);

            long CLength = end - index;

            if (CLength > 0)
            {
                long startIndex;
                int e;
                SortedList<long, long> mapping;

                double[] results = new double[CLength];

                // Locate the first file to read from.
                // 
                EVRALIXFileEntries entries = files.InRange(index, end);
                startIndex = 0;
                long pos = 0;

                // With ZeroFillInvalidData, invalid samples are returned as 0; otherwise they are
                // returned as NaN.
                bool blank = (options & ReadOptions.ZeroFillInvalidData) == ReadOptions.ZeroFillInvalidData;
                double blankValue = blank ? 0 : Double.NaN;

                byte compression;
                foreach (EVRALIXFileEntry entry in entries)
                {
                    mapping = entry.Mapping;
                    // startIndex tracks the session sample index where the current burst begins,
                    // starting from the entry's own start.
                    startIndex = entry.StartIndex;

                    for (e = 0; e < mapping.Count; e++)
                    {
                        //
                        // End of this entry or the current end if it's past the end.
                        //
                        long tempEnd = Math.Min(startIndex + mapping.Values[e], end);

                        //
                        // data to return
                        //
                        double[] data = null;

                        compression = 0;

                        if (tempEnd > index)
                        {
                            #region Look for the data we need.

                            // For mono data, the reader's header value at the burst position
                            // combined with the burst length gives the byte passed as compression;
                            // otherwise compression stays 0.
                            if (this._isMono)
                            {
                                long value = this.reader.ReadHeaderValue(
                                    entry.FilePath,
                                    mapping.Keys[e]);

                                compression = EVRALIXUtilities.ComputeKeyByte(value, mapping.Values[e]);
                            }

                            // First burst: it contains index, so reading starts at offset index -
                            // startIndex, e.g. startIndex 100, index 130 and tempEnd 200 pass 30
                            // and 100.
                            if ((index >= startIndex) && (index < tempEnd))
                            {
                                data = this.reader.ReadScaledSamples(
                                    mapping.Keys[e],
                                    index - startIndex,
                                    tempEnd - startIndex,
                                    entry.FilePath,
                                    calibration,
                                    compression,
                                    blankValue);
                            }
                            else if ((end > startIndex) && (end <= tempEnd))
                            {
                                // Last burst: the range ends inside it, so it is read from its
                                // start up to tempEnd, which equals end here.
                                data = this.reader.ReadScaledSamples(
                                    mapping.Keys[e],
                                    0,
                                    tempEnd - startIndex,
                                    entry.FilePath,
                                    calibration,
                                    compression,
                                    blankValue);
                            }
                            else if ((startIndex > index) && (startIndex < end))
                            {
                                // Middle burst lying wholly inside the range: all of its samples
                                // are read.
                                data = this.reader.ReadSamples(
                                    mapping.Keys[e],
                                    mapping.Values[e],
                                    entry.FilePath,
                                    calibration,
                                    compression,
                                    blankValue);
                            }

                            if (data != null)
                            {
                                data.CopyTo(results, pos);
                                pos += data.Length;
                            }
                            //
                            // Done gathering
                            //
                            if (pos >= CLength)
                                return results;

                            #endregion
                        }
                        startIndex = tempEnd;
                    }
                }
                // If the bursts do not supply the full requested count, an empty array is returned
                // rather than partial data.
                return new double[0];
            }
            return new double[0];
        }

        public override DateTime StartTime
        {
            get
            {
                // Both offsets are added: ExtraTime is set by the scan result's UpdateLocalTime
                // and TimeZoneOffset by the owning signal.
                return base.StartTime + _extraTime + this.timeZoneOffset;
            }
        }

        public override DateTime StopTime
        {
            get
            {
                // For example, 1500 samples at 250 Hz end 6 s after the adjusted start, so
                // StopTime moves with both offsets.
                return StartTime.AddSeconds((double)NumberOfSamples / (double)SamplingRate);
            }
        }

        /// <summary>
        /// Adds a file holding further samples of this session.
        /// </summary>
        /// <param name="path">Path of the file.</param>
        /// <param name="numSamples">Number of samples in the file.</param>
        /// <param name="mapping">Burst positions and lengths in the file.</param>
        public void AddFileEntry(string path, long numSamples, SortedList<long, long> mapping)
        {
            // Files must be added in sample order: a first file of 1000 samples covers 0 to 1000,
            // a second of 500 covers 1000 to 1500, and NumberOfSamples becomes 1500.
            this.files.Add(path, this.numberOfSamples, this.numberOfSamples + numSamples, mapping);
            this.numberOfSamples += numSamples;
        }

        #endregion

        #region Internal properties/Methods

        internal double GetScale()
        { return calibration; }
        #endregion

        public TimeSpan ExtraTime
        {
            get { return _extraTime; }
            set { _extraTime = value; }
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // Closes the sample reader that every ReadSamples call uses.
            if (reader != null)
                reader.Close();
        }

        #endregion
    }
}
