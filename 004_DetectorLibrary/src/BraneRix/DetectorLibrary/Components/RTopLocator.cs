/*
 * Finds R tops in a sampled signal and reports each one as a time offset. Process feeds each
 * sample and its difference from the previous sample into peakChain and passes the pairs it
 * flushes to samplePairSelector. It then raises SamplesInRangeFound and RTopFound for every pair
 * the selector yields before clearing its accepted pairs. State carries across Process calls.
 * Initialize, which the constructor calls, starts a fresh chain and selector, and Finalize only
 * reruns the firing step without adding samples.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class RTopLocator : ISamplesInRangeLocator
    {
        /// <summary>
        /// Last sample seen; 0 after Initialize, so the first difference equals the first sample.
        /// </summary>
        private double previousSample;
        private PeakChain peakChain;
        private SamplePairSelector samplePairSelector;
        private readonly double samplingRate;
        private readonly double minEKGAmplitude;
        /// <summary>
        /// Handler lists for the two events, replaced atomically by their accessors.
        /// </summary>
        private EventHandler<RTopEventArgs> rTopFound;
        private EventHandler<SamplesInRangeEventArgs> samplesInRangeFound;

        public event EventHandler<RTopEventArgs> RTopFound
        {
            // Compare-and-swap retry: the combined delegate is stored only if the field still
            // holds the value read; otherwise the combine is redone.
            add
            {
                EventHandler<RTopEventArgs> previousHandler;
                EventHandler<RTopEventArgs> currentHandler = rTopFound;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<RTopEventArgs> combinedHandler = (EventHandler<RTopEventArgs>)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref rTopFound, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler<RTopEventArgs> previousHandler;
                EventHandler<RTopEventArgs> currentHandler = rTopFound;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<RTopEventArgs> combinedHandler = (EventHandler<RTopEventArgs>)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref rTopFound, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        public event EventHandler<SamplesInRangeEventArgs> SamplesInRangeFound
        {
            add
            {
                EventHandler<SamplesInRangeEventArgs> previousHandler;
                EventHandler<SamplesInRangeEventArgs> currentHandler = samplesInRangeFound;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<SamplesInRangeEventArgs> combinedHandler = (EventHandler<SamplesInRangeEventArgs>)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref samplesInRangeFound, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler<SamplesInRangeEventArgs> previousHandler;
                EventHandler<SamplesInRangeEventArgs> currentHandler = samplesInRangeFound;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<SamplesInRangeEventArgs> combinedHandler = (EventHandler<SamplesInRangeEventArgs>)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref samplesInRangeFound, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        public RTopLocator(double samplingRate, int startIndex, double minEKGAmplitude)
        {
            this.minEKGAmplitude = minEKGAmplitude;
            this.samplingRate = samplingRate;
            Initialize(startIndex);
        }

        #region ISamplesInRangeProcessor Members

        /// <summary>
        /// Only reruns the firing step; nothing new is flushed from peakChain and no state is
        /// reset.
        /// </summary>
        public void Finalize(int stopIndex)
        {
            Process();
        }

        /// <summary>
        /// Replaces peakChain and samplePairSelector, discarding anything they held; peakChain
        /// receives startIndex.
        /// </summary>
        public void Initialize(int startIndex)
        {
            previousSample = 0;
            peakChain = new PeakChain(startIndex);
            samplePairSelector = new SamplePairSelector(samplingRate);
        }

        /// <summary>
        /// Pairs must reach the selector before firing, or this batch's pairs would wait until the
        /// next call.
        /// </summary>
        public void Process(double[] samples)
        {
            ProcessSamples(samples);
            Process();
        }

        #endregion
        private void ProcessSamples(double[] samples)
        {
            double sample;
            foreach (double item in samples)
            {
                sample = (double)item;
                // peakChain gets both the difference and the raw value of each sample.
                double diffs = sample - previousSample;
                peakChain.Process(diffs, sample);
                previousSample = sample;
            }
            // Flush runs once per batch after all its samples, so pairs reach the selector batch
            // by batch.
            foreach (SamplesInRangePair q in peakChain.Flush())
            {
                samplePairSelector.ProcessPair(q);
            }
        }

        private delegate bool PairPredicate(SamplesInRangePair p);

        private void Process()
        {
            // The predicate is static and created on first use, then shared by all instances; it
            // accepts every pair, so each enumerated pair fires.
            if (conditionToQueueElementForFiring == null)
            {
                conditionToQueueElementForFiring = new PairPredicate(
                     delegate (SamplesInRangePair p) {
                         return true;
                     }
                    );
            }
            Process(conditionToQueueElementForFiring);
        }

        private static PairPredicate conditionToQueueElementForFiring;

        private void Process(PairPredicate condition)
        {
            // SamplesInRangeFound is raised before RTopFound for each pair, and ClearAccepted runs
            // only after enumeration ends.
            foreach (SamplesInRangePair pair in samplePairSelector)
            {
                if (condition(pair))
                {
                    OnSamplesInRangeFound(pair.First);
                    OnRTopFound(pair.First, pair.Second);
                }
            }
            samplePairSelector.ClearAccepted();
        }

        /// <summary>
        /// Estimates the R-top position by extending the line through the last two samples of
        /// first.LastContent to where it reaches zero: min = index - value2 / slope. Example:
        /// LastIndex 500 with samples 30 then 10 gives slope -20 and min 500.5, which at 250
        /// samples per second is 2.002 s. With fewer than two samples or a zero slope, LastIndex
        /// itself is used.
        /// </summary>
        private void OnRTopFound(SamplesInRange first, SamplesInRange second)
        {
            if (rTopFound != null)
            {
                double min = first.LastIndex;
                if (first.LastContent.Samples.Count > 1)
                {
                    //find falling slope, used for calculating the best offset
                    double value1 = first.LastContent.Samples[first.LastContent.Samples.Count - 2];
                    double value2 = first.LastContent.Samples[first.LastContent.Samples.Count - 1];
                    double slope = value2 - value1;

                    if (slope != 0)
                    {
                        double index = first.LastIndex;
                        min = (slope * index - value2) / slope;
                    }
                }
                // Converts the fractional sample position to seconds.
                double offset = min / samplingRate;
                rTopFound(this, new RTopEventArgs(TimeSpan.FromSeconds(offset)));
            }
        }

        /// <summary>
        /// Only the first range of each pair is reported.
        /// </summary>
        private void OnSamplesInRangeFound(SamplesInRange first)
        {
            if (samplesInRangeFound != null)
            {
                samplesInRangeFound(this, new SamplesInRangeEventArgs(first));
            }
        }
    }
}
