/*
 * Reduces each epoch of a source session to one peak statistic. A static threshold locator scans
 * the epoch's samples and raises PeriodFound for each period it detects. The handler counts those
 * periods and adds up their sample lengths in two fields that ReadSamples reads. For every epoch,
 * ReadSamples resets those counters, runs the locator's Initialize, Process and Finalize sequence,
 * and converts the totals according to the display option.
 */
using System;
using System.Resources;
using System.Xml.Serialization;
using System.Collections.Generic;

using BraneRix.DetectorLibrary.Components;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals;

namespace BraneRix.DataEngine.DerivedSignals
{
	class PeaksSession : DerivedEpochSession
	{
        StaticThresholdLocator _locator;

        PeaksSignal.DisplayOption _displayAs;
        int _count;
        int _duration;

        public PeaksSession(ISession session, TimeSpan epochSize, double threshold,
            ThresholdOperator thresholdOperator, PeaksSignal.DisplayOption displayAs, bool hasInvalidValues) : base(session, epochSize, hasInvalidValues)
        {
            _locator = new StaticThresholdLocator(threshold, thresholdOperator, 0, (long)int.MaxValue, 0);
            // Subscribed once, so each Process call during ReadSamples feeds the same _count and
            // _duration fields.
            _locator.PeriodFound += new EventHandler<EventArgs<IndexRange>>(_locator_MarkerFound);
            _displayAs = displayAs;
        }

        /// <summary>
        /// For example, periods of 5 and 3 samples in one epoch leave _count at 2 and _duration at
        /// 8.
        /// </summary>
        void _locator_MarkerFound(object sender, EventArgs<IndexRange> e)
        {
            _count++;
            _duration += (int)e.Data.Count;
        }
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> result = new List<double>();

            // Each n is an epoch number, not a sample index. One value is produced for each
            // non-empty epoch, so the result can be shorter than length.
            for (long n = index; n < index + length; n++)
            {
                double[] samples = this.ReadEpochSamples(n, options);
                // Reset before the locator runs, so totals from the previous epoch do not carry
                // over into this one.
                _duration = 0;
                _count = 0;

                if (samples.Length > 0)
                {
                    // The locator is restarted at index 0 for every epoch, so period positions are
                    // relative to the start of that epoch.
                    _locator.Initialize(0);
                    _locator.Process(samples);
                    _locator.Finalize(samples.Length-1);

                    switch (_displayAs)
                    {
                        case PeaksSignal.DisplayOption.Number:
                            result.Add(_count);
                            break;
                        case PeaksSignal.DisplayOption.Duration:
                            // Turns a sample count into time. For example, 512 samples at a
                            // sampling rate of 256 gives 2.
                            result.Add(_duration/base.SamplingRate);
                            break;
                        case PeaksSignal.DisplayOption.Relative:
                            // Percentage of the epoch's samples. For example, 8 of 200 samples
                            // gives 4.0.
                            result.Add((100.0 * _duration) / samples.Length);
                            break;
                    }
                }
            }
            return result.ToArray();
        }
    }
}
