/*
 * Detects PTT drops by subtracting a long-term mean from a short moving mean of the PTT samples,
 * then locating stretches where the result stays at or below the negated drop threshold. Each
 * Process call reads one block, builds the difference vector sample by sample and passes it to a
 * StaticThresholdLocator. The locator's PeriodFound handler converts the index range to times and
 * scores a PTTDrop marker on the PTT stream.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;

namespace BraneRix.DetectorLibrary.Phases
{
    public class PTTDropsDetectorPhase : SignalAnalysisPhase
    {
        private readonly double m_MovingAverageDuration;
        private readonly double m_MinimumArousalDuration;
        private SampleDropper m_SampleDropper;
        private CircularBuffer<double> m_Buffer20Sec;
        private CircularBuffer<double> m_BufferElementsAvgDuration;
        private double m_MinimumPttArousalDrop;
        private StaticThresholdLocator m_Locator;

        public PTTDropsDetectorPhase(double minimumPTTDrop, double movingAverageDuration, double minimumArousalDuration)
        {
            m_MovingAverageDuration = movingAverageDuration;
            m_MinimumArousalDuration = minimumArousalDuration;
            // Scaled by 0.001, so a drop of 15 becomes a threshold of 0.015.
            m_MinimumPttArousalDrop = minimumPTTDrop * 0.001;
        }

        public override bool Initialize()
        {
            if (!Streams.Contains("#PTT"))
                return false;
            Streams.Open("#PTT");
            double samplingRate = this.Streams["#PTT"].SamplingRate;
            // Duration in samples, rounded up; 2 s at 10 Hz gives 20.
            int movingAverageLength = (int)Math.Ceiling(m_MovingAverageDuration * samplingRate);
            m_SampleDropper = new SampleDropper(movingAverageLength);
            m_BufferElementsAvgDuration = new CircularBuffer<double>(movingAverageLength);
            int longBufferLength = (int)Math.Ceiling(20.0 * samplingRate);
            m_Buffer20Sec = new CircularBuffer<double>(longBufferLength);
            // The lengths passed are the minimum arousal duration in samples, five times that and
            // half of it, each truncated. For 3 s at 10 Hz they are 30, 150 and 15.
            m_Locator = new StaticThresholdLocator(-m_MinimumPttArousalDrop, ThresholdOperator.LessOrEqual, (int)(this.m_MinimumArousalDuration * samplingRate), (int)(this.m_MinimumArousalDuration * samplingRate * 5.0), (int)(this.m_MinimumArousalDuration * samplingRate * 0.5));
            m_Locator.PeriodFound += delegate(object sender, EventArgs<IndexRange> args)
                {
                    var start = this.Streams["#PTT"].PositionToTime(args.Data.FirstIndex);
                    var end = this.Streams["#PTT"].PositionToTime(args.Data.LastIndex);
                    // The last argument is one sample period, for example 0.1 s at 10 Hz.
                    this.ScoreMarker(start, end, FullTypes.PTT.PTTDrop, this.Streams["#PTT"].Type, TimeSpan.FromSeconds(1.0 / this.Streams["#PTT"].SamplingRate));
                };
            ConnectSessionEvents();
            return true;
        }

        public override bool Process()
        {
            var values = Streams["#PTT"].Read();
            if (values.Length > 0)
            {
                double[] vector = new double[values.Length];
                double[] items = new double[1];
                int index = 0;
                foreach (double sample in values)
                {
                    m_BufferElementsAvgDuration.Add(sample);
                    items[0] = sample;
                    // Each sample goes into the short buffer directly but reaches the long buffer
                    // only through the SampleDropper.
                    m_Buffer20Sec.AddRange(m_SampleDropper.Process(items));
                    // Writes 0 until the long buffer has filled; 0 stays above the threshold
                    // whenever minimumPTTDrop is positive.
                    if (!m_Buffer20Sec.IsFull)
                        vector[index] = 0;
                    else
                    {
                        double shortMean = Maths.Mean(m_BufferElementsAvgDuration.ToBuffer());
                        double longMean = Maths.Mean(m_Buffer20Sec.ToBuffer());
                        // The difference is negative when recent values sit below the long-term
                        // mean.
                        vector[index] = shortMean - longMean;
                    }
                    ++index;
                }
                m_Locator.Process(vector);
            }
            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            // The buffers and the SampleDropper keep their contents across sessions; only the
            // locator is told of session boundaries.
            m_Locator.Initialize(args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            m_Locator.Finalize(args.Position);
        }
    }
}
