/*
 * Splits a stream of samples into runs of like sign and reports each run as an indexed range that
 * carries a weighted value. Process walks the samples and starts a new run whenever a sample's
 * sign opposes the current run's peak. Each closed run passes through a one-entry buffer and is
 * raised via RangeFound with its peak times a 0-or-1 weight, which zeroes runs that are too short
 * or too long. Initialize sets the index of the first sample, and Finalize closes the last open
 * run before raising Finalized. OnSamplesInRangeFound is a second path: it holds each incoming
 * range back by one call, re-emits it with its absolute peak, and fills index gaps with
 * zero-valued ranges.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DetectorLibrary.Components
{
    public class BeltEffortPreProcessor
    {
        /// <summary>
        /// Last range sent by RaiseRangeFound, used to detect an index gap before the next one;
        /// Initialize resets it.
        /// </summary>
        private SamplesInRange samplesInRangePrev;
        private SamplesInRange samplesInRangeCur;
        private double samplingRate;
        private int startIndex;
        private int rangeMinCountTooShort;
        private int rangeMaxCountTooLong;
        private int samplesInRangeToBufferThreshold;
        private List<SamplesInRange> samplesInRangeBuffer;
        /// <summary>
        /// Range from the latest OnSamplesInRangeFound call, emitted only when the following one
        /// arrives.
        /// </summary>
        private SamplesInRange samplesInRangePrecedingZeroX;
        public event EventHandler Finalized;
        public event EventHandler<EventArgs<DataIndexRange<double>>> RangeFound;

        /// <summary>
        /// At 4 samples per second GetIndexFromOriginOfTime gives a too-short limit of 4, a
        /// too-long limit of 21 and a buffer threshold of 7.
        /// </summary>
        public BeltEffortPreProcessor(double samplingRate)
        {
            this.samplingRate = samplingRate;
            rangeMinCountTooShort = GetIndexFromOriginOfTime(samplingRate, 0.75);
            rangeMaxCountTooLong = GetIndexFromOriginOfTime(samplingRate, 5D);
            samplesInRangeToBufferThreshold = GetIndexFromOriginOfTime(samplingRate, 1.5);
            samplesInRangeBuffer = new List<SamplesInRange>();
        }

        /// <summary>
        /// Converts a duration to a sample count as round(time × rate) + 1, so the count includes
        /// both end samples; Math.Round rounds halves to even.
        /// </summary>
        private static int GetIndexFromOriginOfTime(double samplingRate, double time)
        {
            return (int)Math.Round(time * samplingRate) + 1;
        }

        private void OnSamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
        {
            var samplesInRange = e.Value;

            // The held-back range goes out before the new one is stored, so ranges are emitted one
            // call late and the most recent one stays held.
            TryMarkAsRangePrecedingZeroX(samplesInRangePrecedingZeroX);
            samplesInRangePrecedingZeroX = samplesInRange;
        }

        private void TryMarkAsRangePrecedingZeroX(SamplesInRange grade1)
        {
            if (grade1 != null)
            {
                // Constant builds a range over the same indices using the peak's magnitude, so
                // negative runs are reported as positive values.
                var grade1Tideweight = SamplesInRange.Constant(Math.Abs(grade1.PeakValue), grade1.FirstIndex, grade1.LastIndex);
                RaiseRangeFound(grade1Tideweight);
            }
        }

        private void RaiseRangeFound(SamplesInRange grade2)
        {
            if (RangeFound != null)
            {
                // If the new range starts after the index that follows the previous one, the
                // indices in between are first reported as a range with value 0. For example, if
                // the previous range ends at 9 and the new one starts at 15, a zero range 10–14 is
                // raised first.
                if (samplesInRangePrev != null && grade2.FirstIndex > samplesInRangePrev.LastIndex + 1)
                {
                    var omissibleDataRangeGapAfterPrev = new DataIndexRange<double>(0D, samplesInRangePrev.LastIndex + 1, grade2.FirstIndex - 1);
                    RangeFound(this, new EventArgs<DataIndexRange<double>>(omissibleDataRangeGapAfterPrev));
                }
                RangeFound(this, new EventArgs<DataIndexRange<double>>(GetDataIndexRangeForSamplesInRange(grade2)));
                samplesInRangePrev = grade2;
            }
        }

        private DataIndexRange<double> GetDataIndexRangeForSamplesInRange(SamplesInRange grade3)
        {
            var grade4 = GetZeroConstantWeightSuccess(grade3);
            var grade4Mutations = grade4 * grade3.PeakValue;
            return new DataIndexRange<double>(grade4Mutations, grade3.FirstIndex, grade3.LastIndex);
        }

        /// <summary>
        /// Returns 1 only when the run length lies within
        /// rangeMinCountTooShort..rangeMaxCountTooLong. At 4 Hz a run of 3 or of 22 samples gets 0,
        /// so its reported value is 0.
        /// </summary>
        private double GetZeroConstantWeightSuccess(SamplesInRange range)
        {
            if (range.Count < rangeMinCountTooShort)
            {
                return 0;
            }
            if (range.Count > rangeMaxCountTooLong)
            {
                return 0;
            }
            return 1;
        }

        private void ProcessSamplesInRangeBuffer()
        {
            // When reached from Process the buffer holds at most one range, because each closed
            // range is added and flushed in the same call.
            foreach (var samplesInRangeBuffered in samplesInRangeBuffer)
            {
                ProcessSamplesInRange(samplesInRangeBuffered);
            }
            samplesInRangeBuffer.Clear();
        }

        private void ProcessSamplesInRange(SamplesInRange samplesInRange)
        {
            if (RangeFound != null)
            {
                // No gap range is raised here, because runs from Process are contiguous.
                RangeFound(this, new EventArgs<DataIndexRange<double>>(GetDataIndexRangeForSamplesInRange(samplesInRange)));
            }
        }

        private void AddSamplesInRangeBufferIfNotNull()
        {
            if (samplesInRangeCur != null)
            {
                samplesInRangeBuffer.Add(samplesInRangeCur);
            }
            ProcessSamplesInRangeBuffer();
            samplesInRangeCur = null;
        }

        /// <summary>
        /// A sample of exactly 0 never ends a run, and a run whose peak is 0 counts as
        /// non-negative.
        /// </summary>
        private bool IsSignChange(double sampleValue)
        {
            return samplesInRangeCur != null
                && ((sampleValue < 0 && (samplesInRangeCur.PeakValue >= 0))
                || (sampleValue > 0 && (samplesInRangeCur.PeakValue < 0)));
        }

        public void Initialize(int startIndex)
        {
            this.startIndex = startIndex;
            samplesInRangeCur = null;
            samplesInRangeBuffer.Clear();
            samplesInRangePrev = null;
        }

        public void Process(double[] samples)
        {
            foreach (var sample in samples)
            {
                var sampleValue = (double)sample;

                // The run is closed before the sample is placed, so the sample that changes sign
                // becomes the first of the new run and every sample belongs to exactly one run.
                if (IsSignChange(sampleValue))
                {
                    AddSamplesInRangeBufferIfNotNull();
                }

                if (samplesInRangeCur == null)
                {
                    samplesInRangeCur = new SamplesInRange(sampleValue, startIndex);
                }
                else
                {
                    samplesInRangeCur.Add(sampleValue);
                }
                // The index advances for every sample, so ranges carry absolute indices counted
                // from the value passed to Initialize.
                startIndex++;
            }
        }

        public void Finalize(int stopIndex)
        {
            // Emits the run that is still open; without this call the final run would never be
            // reported.
            AddSamplesInRangeBufferIfNotNull();
            if (Finalized != null)
            {
                Finalized(this, new EventArgs());
            }
        }
    }
}
