/*
 * Derives a heart-rate-variability trace at 2 samples per second from an existing
 * HeartRateVariability signal. SetSignals attaches that source. ProcessSession then reads it in
 * chunks of up to 10000 samples, feeds each chunk to a HeartRateCalculator set to smoothed output,
 * and samples the calculator on a fixed 0.5 s grid up to the time of the data read so far. Short
 * runs of missing values are bridged with the last good value.
 */
using System;
using System.Threading;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.PSGDerivedSignals 
{

    public class HRVSignal : CachedFileDerivedSignal, ISignalsProvider 
    {
        private string _label;
        private SignalType _signalType;

        public HRVSignal() {
             
            // SetSignals checks for this output type, so the trace is not derived again when the
            // source already carries it.
            _signalType = SignalType.Parse(
                SignalTypes.HeartRate,
                SignalTypes.HeartRateVariability);

            _label = LocalizedStrings.LocalizedText12();
            
            this.SetSourceType(SourceType.ProcessedFile);
            
        }

        public override string GetSignalID() {
            return DetectionEventHelper.HeartRateVariability;
        }

        protected override void PopulateProperties(PropertyBag properties) {

        }

        protected override void ApplyProperties(PropertyBag properties) {
        }

        public override SignalType Type {
            get { return _signalType; }
            set { _signalType = value; }
        }

        public override string Label {
            get { return _label; }
            set { _label = value; }
        }

        public override string Units {
            get { return LocalizedStrings.LocalizedText04(); }
        }

        public override double PhysicalMaximum {
            get { return 1000; }
        }

        public override double PhysicalMinimum {
            get { return -1000; }
        }

        /// <summary>
        /// Returns false for null input, for an existing output signal, or when the
        /// HeartRateVariability source is missing; otherwise it attaches the source and returns
        /// true.
        /// </summary>
        public bool SetSignals(ISignals signals) {

            if (signals != null) {

                if (this.ContainsDerivedType(signals))
                    return false;

                var signal = signals[SignalType.Parse(SignalTypes.HeartRateVariability)];

                if (signal != null) {
                
                    this.Add(signal);
                
                    return true;

                }
                
            }

            return false;

        }

        private bool ContainsDerivedType(ISignals signals) {
            return signals[_signalType] != null;
        }

        protected override bool OnInitialize() {

            this.SetSourceType(SourceType.ProcessedFile);

            // At 2 Hz output, the sample grid in ProcessSession advances by 0.5 s per step.
            this.SetSamplingRate(2);

            return true;
            
        }

        protected override void ProcessSession(ISession session) 
        {
            int processedSamples = 0;

            DateTime currentTime;
            // sampleTime is the next output time to write and only moves forward, so each grid
            // time is written at most once.
            DateTime sampleTime = session.StartTime;
            TimeSpan interval = TimeSpan.FromSeconds(1.0 / this.SamplingRate);

            double lastHeartRate = 0;

            int lastLostValue = 0;
            // The calculator receives every chunk in order and is then queried by time through
            // ValueAt.
            var dispatcher = new HeartRateCalculator(session.StartTime, session.SamplingRate, processedSamples, HeartRateCalculator.OutputType.SmoothValue); 
   
            double[] buffer;

            bool more = true;

            while (more) {

                if (this.Cancel)
                    return;
             
                long numberOfSamplesAvailable = session.NumberOfSamples - processedSamples;

                buffer = session.ReadSamples(processedSamples, Math.Min(numberOfSamplesAvailable, 10000), ReadOptions.None);

                if (buffer.Length > 0) {

                    dispatcher.Process(buffer);

                    // Grid times are written only up to the end of the samples read so far,
                    // clamped to the session stop time, so no time past the read data is queried.
                    currentTime = session.IndexToDate(processedSamples + buffer.Length);

                    if (currentTime > session.StopTime) 
                        currentTime = session.StopTime;

                    while (currentTime > sampleTime) {

                        if (this.Cancel)
                            return;
                        
                        double heartRate = dispatcher.ValueAt(sampleTime);

                        if (!double.IsNaN(heartRate)) {
                             
                            lastLostValue = 0;

                            this.WriteSample(sampleTime, heartRate);

                            lastHeartRate = heartRate;

                        } else {
                               
                            // Up to 10 consecutive missing values (5 s at 2 Hz) repeat the last
                            // good value, which is 0 before any value arrives. Later missing
                            // values write nothing and leave a gap until a valid value resets the
                            // count.
                            if (lastLostValue < 10)
                                this.WriteSample(sampleTime, lastHeartRate);
                              
                            lastLostValue++;
                                 
                        }

                        sampleTime += interval;

                    }

                    processedSamples += buffer.Length;

                    if (this.Cancel) 
                        return;
      
                } else {

                    if (this.Cancel) 
                        return;

                    // With no new data, an online session is polled again every 300 ms; otherwise
                    // the loop ends.
                    if (this.SessionOnline(session)) {

                        Thread.Sleep(300);

                        if (this.Cancel) 
                            return;
                        else 
                            continue;

                    } else {

                        more = false;

                    }          

                }
            
            }
            
        }

    }
    
}
