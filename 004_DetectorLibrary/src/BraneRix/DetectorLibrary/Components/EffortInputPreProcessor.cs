/*
 * Splits a sample stream into runs of one sign and reports each finished run through
 * SamplesInRangeFound. Process numbers samples from Initialize's startIndex and closes the current
 * run when a sample's sign opposes the run's PeakValue. Closed runs pass through pending and are
 * raised immediately. Finalize closes the last run and fires Finalized. OnHalfWaveFound,
 * EmitAmplitude and Emit form a second path that reports each half-wave one call late as a
 * constant block of its absolute peak, with zero blocks filling the gaps between reported blocks.
 */
namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Collections.Generic;

    public class EffortInputPreProcessor : ISamplesInRangeLocator
    {
        private SamplesInRange lastEmitted, previous;
        private double rate;
        private int index, minimumLength, maximumLength;
        private List<SamplesInRange> pending;
        private SamplesInRange current;
        private readonly int windowLength;
        private EventHandler finalized;
        private EventHandler<SamplesInRangeEventArgs> samplesInRangeFound;

        /// <summary>
        /// SampleCount rounds seconds times rate, to even on a tie, and adds one: at 10 Hz, 0.25 s
        /// gives 3 and 7 s gives 71, the same as windowLength.
        /// </summary>
        public EffortInputPreProcessor(double samplingRate)
        {
            rate = samplingRate;
            minimumLength = SampleCount(samplingRate, 0.25);
            maximumLength = SampleCount(samplingRate, 7);
            pending = new List<SamplesInRange>();
            windowLength = (int) Math.Round(7*samplingRate) + 1;
        }

        public event EventHandler Finalized
        {
            add
            {
                EventHandler o = finalized;
                EventHandler a;
                do
                {
                    a = o;
                    EventHandler o2 = (EventHandler) Delegate.Combine(a, value);
                    o = System.Threading.Interlocked.CompareExchange<EventHandler>(ref finalized, o2, a);
                }
                while (o != a);
            }
            remove
            {
                EventHandler o = finalized;
                EventHandler a;
                do
                {
                    a = o;
                    EventHandler o2 = (EventHandler) Delegate.Remove(a, value);
                    o = System.Threading.Interlocked.CompareExchange<EventHandler>(ref finalized, o2, a);
                }
                while (o != a);
            }
        }

        private static int SampleCount(double hz, double seconds)
        {
            return (int) Math.Round(seconds*hz) + 1;
        }

        /// <summary>
        /// Holds each half-wave back by one call: the first call emits nothing, and each later call
        /// emits the half-wave received before it.
        /// </summary>
        private void OnHalfWaveFound(object sender, SamplesInRangeEventArgs e)
        {
            var range = e.Value;
            EmitAmplitude(previous);
            previous = range;
        }

        private void EmitAmplitude(SamplesInRange range)
        {
            if (range != null)
            {
                var r = SamplesInRange.Constant(Math.Abs(range.PeakValue), range.FirstIndex, range.LastIndex);
                Emit(r);
            }
        }

        /// <summary>
        /// Without a subscriber nothing is sent, and lastEmitted stays unchanged. The first block
        /// gets no filler. If the previous block ended at 99 and this one starts at 105, a zero
        /// block covering 100 to 104 is sent first.
        /// </summary>
        private void Emit(SamplesInRange range)
        {
            if (samplesInRangeFound != null)
            {
                if (lastEmitted != null && range.FirstIndex > lastEmitted.LastIndex + 1)
                {
                    var r = SamplesInRange.Constant(0, lastEmitted.LastIndex + 1, range.FirstIndex - 1);
                    samplesInRangeFound(this, new SamplesInRangeEventArgs(r));
                }
                samplesInRangeFound(this, new SamplesInRangeEventArgs(range));
                lastEmitted = range;
            }
        }

        private void FlushPending()
        {
            foreach (var item in pending)
                Raise(item);
            pending.Clear();
        }

        private void Raise(SamplesInRange range)
        {
            if (samplesInRangeFound != null)
            {
                var e = new SamplesInRangeEventArgs(range);
                samplesInRangeFound(this, e);
            }
        }

        /// <summary>
        /// current may be null, as when Finalize follows Initialize with no samples; pending is
        /// flushed either way.
        /// </summary>
        private void CloseCurrent()
        {
            if (current != null)
            {
                pending.Add(current);
            }
            FlushPending();
            current = null;
        }

        /// <summary>
        /// A zero sample never closes a run. A negative sample closes a run whose PeakValue is zero
        /// or more, and a positive sample closes a run whose PeakValue is negative.
        /// </summary>
        private bool ChangesSign(double last)
        {
            return current != null && (last < 0 && current.PeakValue >= 0 || last > 0 && current.PeakValue < 0);
        }

        public event EventHandler<SamplesInRangeEventArgs> SamplesInRangeFound
        {
            add
            {
                EventHandler<SamplesInRangeEventArgs> o = samplesInRangeFound;
                EventHandler<SamplesInRangeEventArgs> a;
                do
                {
                    a = o;
                    EventHandler<SamplesInRangeEventArgs> o2 = (EventHandler<SamplesInRangeEventArgs>) Delegate.Combine(a, value);
                    o = System.Threading.Interlocked.CompareExchange<EventHandler<SamplesInRangeEventArgs>>(ref samplesInRangeFound, o2, a);
                }
                while (o != a);
            }
            remove
            {
                EventHandler<SamplesInRangeEventArgs> o = samplesInRangeFound;
                EventHandler<SamplesInRangeEventArgs> a;
                do
                {
                    a = o;
                    EventHandler<SamplesInRangeEventArgs> o2 = (EventHandler<SamplesInRangeEventArgs>) Delegate.Remove(a, value);
                    o = System.Threading.Interlocked.CompareExchange<EventHandler<SamplesInRangeEventArgs>>(ref samplesInRangeFound, o2, a);
                }
                while (o != a);
            }
        }

        public void Finalize(int stopIndex)
        {
            CloseCurrent();
            if (finalized != null)
                finalized(this, new EventArgs());
        }

        /// <summary>
        /// previous, which OnHalfWaveFound uses, is not reset here.
        /// </summary>
        public void Initialize(int startIndex)
        {
            index = startIndex;
            current = null;
            pending.Clear();
            lastEmitted = null;
        }

        public void Process(double[] samples)
        {
            foreach (var item in samples)
            {
                var sample = (double) item;
                // The old run is raised first, and the sample that changed sign then starts the
                // next run.
                if (ChangesSign(sample))
                    CloseCurrent();
                if (current == null)
                    current = new SamplesInRange(sample, index);
                else
                    current.Add(sample);
                index++;
            }
        }
    }
}
