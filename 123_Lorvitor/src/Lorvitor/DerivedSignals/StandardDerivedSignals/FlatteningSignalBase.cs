/*
 * Produces a 5 Hz step signal of averaged breath flattening indices from a pressure channel.
 * SetSignals attaches the tracheal pressure signal, or else the pressure type named by the nasal
 * pressure label, unless the set already holds this output type. ProcessSession reads the source
 * in blocks and lets a BreathLocator report breath ranges, which HandleSamplesInRange filters into
 * samplesInRanges. Each kept range is scored by a FlatteningIndexCalculator, and a smoothed mean
 * is written through WriteSamples as runs of constant samples. The loop ends on cancel, when an
 * offline session runs dry, or when an online session yields nothing for over 5 seconds.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using System.Collections.Generic;
    using log4net;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;
    using BraneRix.DetectorLibrary.Components;
    using BraneRix.SignalProcessing;
    using Strings = Lorvitor.CommonStrings.Strings;
    using System.Threading;

    public class FlatteningSignalBase : CachedFileDerivedSignal, ISignalsProvider
    {
        /// <summary>
        /// Averaging Count used to calculate the mean
        /// of the flattening indices.
        /// </summary>
        private readonly int averagingCount;

        /// <summary>
        /// True, if in the window mode else false for full mode.
        /// </summary>
        private readonly bool windowMode;

        private static readonly ILog Log = LogManager.GetLogger(typeof(FlatteningSignalBase));

        /// <summary>
        /// The output label and ID are supplied by the creating plugin, and GetSignalID returns id.
        /// </summary>
        private readonly string label;

        /// <summary>
        /// This is the output type; SetSignals also uses it to refuse a signal set that already
        /// contains it.
        /// </summary>
        private SignalType signalType;

        private readonly string id;

        /// <summary>
        /// HandleSamplesInRange fills this list and ProcessSession drains it after each block, so
        /// it is state shared between the event handler and the processing loop.
        /// </summary>
        private readonly List<SamplesInRange> samplesInRanges = new List<SamplesInRange>();

        public FlatteningSignalBase(int averagingCount, SignalType signalType, string id, string label, bool windowMode)
        {
            this.label = label;
            this.id = id;
            this.signalType = signalType;
            this.averagingCount = averagingCount;
            this.windowMode = windowMode;
            this.OnInitialize();
        }

        public override string GetSignalID()
        {
            return id;
        }

        public bool SetSignals(ISignals signals)
        {
            if (signals != null)
            {
                // If the signal set already contains this output type, nothing is attached and
                // false is returned.
                if (this.CheckForForBothPAPChannels(signals))
                {
                    return false;
                }

                var tracheal = signals[SignalType.Parse(
                    SignalTypes.GroupPressure,
                    SignalTypes.NameValue.Tracheal)];
                // When no tracheal pressure signal exists, the code falls back to the pressure
                // type named by the nasal pressure label.
                if (tracheal == null)
                {
                    tracheal = signals[SignalType.Parse(
                        SignalTypes.GroupPressure,
                        Strings.Label_NasalPressure)];
                }

                if (tracheal != null)
                {
                    this.Add(tracheal);
                    return true;
                }
            }

            return false;
        }

        private bool CheckForForBothPAPChannels(ISignals signals)
        {
            return signals[this.signalType] != null;
        }

        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.Block);
            // Output runs at 5 samples per second, and the time-to-index arithmetic in
            // ProcessSession follows Info.SamplingRate, so it tracks this value.
            this.SetSamplingRate(5);
            this.Info.Type = this.signalType;
            this.Info.Label = this.label;
            this.Info.Unit = string.Empty;
            this.Info.Scale = 1;

            // Assume scaling factor is 10 / max amplitude.
            this.Info.Scale = 10 / this.Info.PhysicalMaximum;
            return true;
        }

        protected override void ProcessSession(ISession session)
        {
            Log.DebugFormat("Begin ProcessSession at {0}, sampling rate: {1}", session.StartTime, session.SamplingRate);

            var done = 0;
            double mean;
            var moreData = true;

            // The calculator and the locator are created once per call, so no breath state carries
            // over from an earlier session; window mode comes from the constructor.
            var flatteningCalculator = new FlatteningIndexCalculator(
                0.3,
                6d,
                session.SamplingRate,
                0.2,
                0.3,
                this.windowMode);

            var breathLocator = new BreathLocator(
                BreathLocator.ValidationRule.InspiratorySign,
                session.SamplingRate,
                0.3,
                6d,
                1d);

            // The handler is subscribed before any data is processed, so every range the locator
            // reports goes through HandleSamplesInRange's filter.
            breathLocator.SamplesInRangeFound += this.HandleSamplesInRange;

            // The buffer holds the most recent averagingCount flattening indices, and each written
            // mean is taken over its contents.
            var buffer = new CircularBuffer<double>(this.averagingCount);

            // previousTime is the end time of the last written range, previousStartTime anchors
            // the output sample grid at the first scored range, and previousMean stays NaN until a
            // mean exists; DateTime.MinValue marks a time as not yet set.
            var previousTime = DateTime.MinValue;
            var previousStartTime = DateTime.MinValue;
            double previousMean = double.NaN;
            var lastSampleTime = DeviceClock.Now;

            while (moreData)
            {
                // Cancel is checked before each read and around the locator call, so a
                // cancellation stops work between steps without writing further samples.
                if (this.Cancel)
                {
                    return;
                }

                var size = session.NumberOfSamples - done;
                // Each pass reads at most 10000 samples, starting at the running count in done.
                var data = session.ReadSamples(done, Math.Min(size, 10000), ReadOptions.None);

                done += data.Length;

                // Test whether there are more data to process before processing
                if (data.Length != 0)
                {
                    // lastSampleTime is refreshed only when a read returns data, which drives the
                    // 5-second idle timeout below.
                    lastSampleTime = DeviceClock.Now;
                    if (this.Cancel)
                    {
                        return;
                    }
                    breathLocator.Process(data);
                    if (this.Cancel)
                    {
                        return;
                    }

                    // Ranges with a NaN index or no samples are skipped and change neither the
                    // timing state nor the mean.
                    foreach (var samplesInRange in this.samplesInRanges)
                    {
                        flatteningCalculator.Process(samplesInRange, out var index);
                        if (double.IsNaN(index) || samplesInRange.Count <= 0)
                        {
                            continue;
                        }
                        var startTime = session.IndexToDate(samplesInRange.FirstIndex);
                        var endTime = session.IndexToDate(samplesInRange.LastIndex);
                        if (previousStartTime == DateTime.MinValue)
                        {
                            previousStartTime = startTime;
                        }

                        var startTimeSpan = startTime - previousStartTime;
                        var endTimeSpan = endTime - previousStartTime;

                        // Range times become sample offsets at the output rate, measured from the
                        // anchor. For example, at 5 Hz a range from 2.34 s to 4.02 s after the
                        // anchor gives index1 = round(11.7) = 12, index2 = round(20.1) = 20 and a
                        // length of 8.
                        var index1 = (long)System.Math.Round(startTimeSpan.TotalSeconds * this.Info.SamplingRate);

                        var index2 = (long)System.Math.Round(endTimeSpan.TotalSeconds * this.Info.SamplingRate);
                        var length = index2 - index1;

                        var s = previousStartTime.AddSeconds(index1 / this.Info.SamplingRate);
                        var e = previousStartTime.AddSeconds(index2 / this.Info.SamplingRate);
                        if (previousTime != DateTime.MinValue)
                        {
                            TimeSpan span = startTime - previousTime;

                            // If the gap since the previous range's end is under 15 seconds, it is
                            // filled with the previous mean from that end's offset up to index1,
                            // but only when the count is positive.
                            if (span.TotalSeconds < 15)
                            {
                               var prevSpanInSamples = (long)System.Math.Round((previousTime - previousStartTime).TotalSeconds * this.Info.SamplingRate);
                               var fillingLength = index1 - prevSpanInSamples;
                                if (fillingLength > 0)
                                {
                                    WriteSamples(previousMean, previousTime, fillingLength, session);
                                }
                            }
                            else
                            {
                                // If the gap is 15 seconds or more, 3 seconds of the previous mean
                                // (15 samples at 5 Hz) are written after the previous end. The
                                // average buffer is then emptied and previousMean cleared, so
                                // smoothing restarts with the next breath.
                                WriteSamples(previousMean, previousTime, (int)(3 * this.Info.SamplingRate), session);
                                buffer = new CircularBuffer<double>(this.averagingCount);
                                previousMean = double.NaN;
                            }
                        }

                        buffer.Add(index);

                        mean = Maths.Mean(buffer.ToBuffer());
                        // The mean may move at most 0.1 from the previous one per range. For
                        // example, a previous mean of 0.5 and a new mean of 0.8 give a difference
                        // of -0.3, so 0.6 is written.
                        if (!double.IsNaN(previousMean))
                        {
                            var difference = previousMean - mean;
                            if (Math.Abs(difference) > 0.1d)
                            {
                                mean = previousMean - Math.Sign(difference) * 0.1d;
                            }
                        }

                        // The range itself is written as length copies of the mean, starting at s.
                        this.WriteSamples(mean, s, length, session);

                        // These two values become the reference for gap filling and for the 0.1
                        // limit on the next range.
                        previousTime = e;
                        previousMean = mean;
                    }

                    // Clearing the list after each pass stops its ranges from being scored again
                    // with the next block.
                    samplesInRanges.Clear();
                }
                else
                {
                    if (this.Cancel)
                    {
                        return;
                    }

                    // With no new data, an online session is polled every 300 ms, and processing
                    // ends once more than 5 seconds have passed since the last non-empty read; an
                    // offline session ends at once.
                    if (this.SessionOnline(session))
                    {
                        var timeElapsed = DeviceClock.Now - lastSampleTime;
                        if (timeElapsed.TotalSeconds > 5.0)
                        {
                            Log.DebugFormat("No new samples for 5 seconds. Last Time: {0}, Now: {1}", lastSampleTime, DeviceClock.Now);
                            moreData = false;
                        }
                        Thread.Sleep(300);

                        if (Cancel)
                        {
                            return;
                        }
                    }
                    else
                    {
                        Log.DebugFormat("Session not online anymore -> break");
                        moreData = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds an array holding samples copies of value and hands it to
        /// WriteSamplesIfNoneOverlapActive starting at startTime; a count of zero gives an empty
        /// array.
        /// </summary>
        private void WriteSamples(double value, DateTime startTime, long samples, ISession session)
        {
            // Write samples
            var data = new double[samples];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = value;
            }

            this.WriteSamplesIfNoneOverlapActive(startTime, data, session);
        }

        private void HandleSamplesInRange(object sender, SamplesInRangeEventArgs e)
        {
            // Only ranges whose highest value is strictly above both their first and their last
            // value are kept.
            if (e.Value.FirstValue < e.Value.HighestValue && e.Value.LastValue < e.Value.HighestValue)
            {
                samplesInRanges.Add(e.Value);
            }
        }
    }
}
