/*
 * Derives a heart rate signal at 3 samples per second from an ECG channel. SetSignals picks the
 * EKG signal, or else its legacy type, and adds it wrapped in a SignalDisplayFilter, unless either
 * heart rate type is already in the set. ProcessSession feeds the source to a HeartRateCalculator
 * in blocks of up to 10000 samples. After each block it writes one value per output step up to the
 * block's end, bridging missing rates with the last valid value. It stops on cancel, when an
 * offline session runs dry, or after more than 5 seconds without new samples on an online session.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using System;
    using System.Threading;
    using log4net;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine;
    using BraneRix.DataEngine.DerivedSignals;
    using BraneRix.DetectorLibrary.Components;

    public class HeartRateSignal : CachedFileDerivedSignal, ISignalsProvider
    {
        public HeartRateSignal()
        {
            this.OnInitialize();
        }

        private static ILog Log = LogManager.GetLogger(typeof(HeartRateSignal));

        public override string GetSignalID()
        {
            // This is the same value as HeartRateSignalPlugin.ID, so change both together.
            return "b238ef00-126e-4cff-89bb-984ed9ae8b30";
        }

        public bool SetSignals(ISignals signals)
        {
            if (signals != null)
            {
                // An existing HeartRate or HeartRate2 signal in the set means this signal is not
                // attached.
                if (this.CheckForBothSignalTypes(signals))
                {
                    return false;
                }

                var ekg = signals[SignalTypes.EKG] ?? signals[SignalTypes.EKGLegacy];

                if (ekg != null)
                {
                    // The filter, not the raw channel, is added as the source, so ProcessSession
                    // reads the filtered samples.
                    ekg = new SignalDisplayFilter(ekg, 1, 70, true, false, false, false);

                    this.Add(ekg);

                    return true;
                }
            }

            return false;
        }

        private bool CheckForBothSignalTypes(ISignals signals)
        {
            return (signals[SignalTypes.HeartRate2] != null) || (signals[SignalTypes.HeartRate] != null);
        }

        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.Block);
            this.SetSamplingRate(3);
            // HeartRate2 is also one of the types CheckForBothSignalTypes looks for.
            this.Info.Type = SignalTypes.HeartRate2;
            this.Info.Label = Strings.HeartRateLabel;
            this.Info.Unit = Strings.Bpm;
            this.Info.Scale = 1;

            // Assume scaling factor is 1000 / max amplitude.
            this.Info.Scale = 1000 / this.Info.PhysicalMaximum;
            return true;
        }

        protected override void ProcessSession(ISession session)
        {
            var options = ReadOptions.None;

            var doneMessage = 0;
            var moreData = true;

            // itemDateTime is the next output time. It starts at the session start and persists
            // across blocks, so output continues from where the previous block stopped.
            var itemDateTime = session.StartTime;

            // One output step lasts 1/3 second at 3 Hz.
            var half = TimeSpan.FromSeconds(1.0 / this.Info.SamplingRate);

            // delta holds the last valid rate written in place of missing values, and it is 0
            // until one is found.
            double delta = 0;
            var numberOfBackupSamples = 0;
            var heartRateCalculator = new HeartRateCalculator(session.StartTime, session.SamplingRate, doneMessage, HeartRateCalculator.OutputType.BpmMedianMinus);
            var lastSampleTime = DeviceClock.Now;
            while (moreData)
            {
                if (this.Cancel)
                {
                    return;
                }

                var size = session.NumberOfSamples - doneMessage;

                var data = session.ReadSamples(doneMessage, Math.Min(size, 10000), options);

                // Test whether there are more data to process before processing
                if (data.Length != 0)
                {
                    lastSampleTime = DeviceClock.Now;
                    // Thread.Sleep(0) gives up the rest of the current time slice before the
                    // calculation.
                    Thread.Sleep(0);
                    heartRateCalculator.Process(data);

                    // Output is written only up to the time of the last sample read so far,
                    // clamped to the session's stop time.
                    var stopTime = session.IndexToDate(doneMessage + data.Length);
                    if (stopTime > session.StopTime)
                    {
                        stopTime = session.StopTime;
                    }

                    while (itemDateTime < stopTime)
                    {
                        if (this.Cancel)
                        {
                            return;
                        }

                        var value = heartRateCalculator.ValueAt(itemDateTime);
                        if (!double.IsNaN(value))
                        {
                            this.WriteSampleIfNotOverlappingActive(itemDateTime, value, session);
                            delta = value;
                            numberOfBackupSamples = 0;
                        }
                        else
                        {
                            // Fill in the last already detected HR for the next 10 samples,
                            // if there is no HR available
                            if (numberOfBackupSamples < 10)
                            {
                                this.WriteSampleIfNotOverlappingActive(itemDateTime, delta, session);
                            }
                            else
                            {
                                this.WriteSampleIfNotOverlappingActive(itemDateTime, 0, session);
                            }

                            // The counter resets on every valid value. For example, after a valid
                            // 62 the next ten missing values write 62 (counts 0 to 9) and the
                            // eleventh writes 0, about 3.3 s at 3 Hz.
                            numberOfBackupSamples += 1;
                        }

                        itemDateTime += half;
                    }

                    // doneMessage advances only after the write loop, which is why the stop time
                    // above adds the block length to it.
                    doneMessage += data.Length;

                    if (this.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    if (this.Cancel)
                    {
                        return;
                    }

                    // With no new data, an online session is polled every 300 ms until more than 5
                    // seconds pass without a non-empty read; an offline session ends the loop at
                    // once.
                    if (this.SessionOnline(session))
                    {
                        var elapsedTime = DeviceClock.Now - lastSampleTime;
                        if (elapsedTime.TotalSeconds > 5.0)
                        {
                            moreData = false;
                        }

                        Thread.Sleep(300);

                        if (this.Cancel)
                        {
                            return;
                        }
                    }
                    else
                    {
                        moreData = false;
                    }
                }
            }
        }
    }
}
