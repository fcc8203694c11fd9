/*
 * Splits a sample stream into monotone segments and reports pulse waves, which are runs of
 * segments that begin with a fall deep enough relative to their starting value. Process rounds
 * each sample and grows pendingWave until the direction changes. It then either stores the closed
 * segment in list or, when IsValidPulsewave sees a terminating pattern, hands list to
 * AddValidSequenceAndRemoveSamples. That method uses GetFeasibleIndexAndFall to pick the deepest
 * acceptable fall and raises MarkerFound. Finalize evaluates what remains and raises Finalized.
 * The constructor calls Initialize with 0, and rises, list and pendingWave carry over between
 * Process calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public class PulseWaveLocator : ISamplesProcessor, IValueRangeLocator
    {
        #region Default Locator Parameters

        /// <summary>
        /// Default value of minimum fall in percents
        /// </summary>
        public const double DefaultMinimumFall = 0.3;
        // Duration of the 'flat' part of the graph
        /// <summary>
        /// The default value of maximum length in seconds of 'flat part' of the pulse wave.
        /// </summary>
        public const double DefaultLongestPlateauDuration = 5.0; // value in seconds

        /// <summary>
        /// The defalt value of minimum length in seconds of the pulse wave itself.
        /// </summary>
        public const double DefaultShortestDuration = 3.0; // value in seconds

        #endregion

        /// <summary>
        /// Stream start index, added to each segment's FirstIndex to build absolute marker
        /// positions; set by Initialize.
        /// </summary>
        private long oldIndex;
        /// <summary>
        /// Number of rising segments closed since the last falling one; flat segments neither add
        /// to it nor reset it.
        /// </summary>
        private int rises;
        /// <summary>
        /// Closed segments waiting to be evaluated as a pulse wave, oldest first.
        /// </summary>
        private List<SamplesInRange> list;
        /// <summary>
        /// Segment still being extended; null until the first sample after Initialize.
        /// </summary>
        private SamplesInRange pendingWave;
        /// <summary>
        /// Smallest fall, in percent of the wave's starting value, that GetFeasibleIndexAndFall
        /// accepts.
        /// </summary>
        private readonly double minimumFall;
        /// <summary>
        /// How many percentage points above the lowest point so far a later segment end may reach
        /// before the scan for a low stops.
        /// </summary>
        private readonly double minimumRise;
        /// <summary>
        /// Lengths in samples. A flat segment longer than maximumFlatLength, or longer than
        /// secondFlatLength after a rise, ends the collected wave, and a wave must span more than
        /// minimumLength samples to be reported.
        /// </summary>
        private readonly int maximumFlatLength;
        private readonly int secondFlatLength;
        private readonly int minimumLength;
        /// <summary>
        /// Handler lists behind the MarkerFound and Finalized events, replaced atomically by their
        /// accessors.
        /// </summary>
        private EventHandler<EventArgs<DataIndexRange<double>>> markerFound;
        private EventHandler finalized;

        /// <summary>
        /// Drains list. Leading non-falling segments are dropped, then the deepest feasible fall is
        /// searched from the first falling segment. If none qualifies, only that segment is
        /// dropped; otherwise a marker is raised when the span is long enough, and segments up to
        /// and including the chosen one are removed. With no MarkerFound subscribers the list is
        /// discarded unevaluated.
        /// </summary>
        private void AddValidSequenceAndRemoveSamples()
        {
            if (markerFound == null)
            {
                list.Clear();
                return;
            }
            // Each pass removes at least one segment, so the loop always ends with list empty.
            while (list.Count > 0)
            {
                // A wave must start with a fall, so a rising or flat segment at the front cannot
                // begin one.
                if (!list[0].IsFalling)
                {
                    list.RemoveAt(0);
                    continue;
                }
                var pair = GetFeasibleIndexAndFall();
                //first is index and second is fall
                if (pair.First < 0)
                {
                    // No low from this start reaches minimumFall, so the next segment is tried as
                    // a start.
                    list.RemoveAt(0);
                    continue;
                }
                // The span runs from the first segment's FirstIndex to the FirstIndex of the last
                // segment in the whole list. For example, 40 and 340 give 301 samples, which is
                // reported only if minimumLength is below 301.
                long sampleCount = list.Last().FirstIndex - list[0].FirstIndex + 1;
                //first position of the pulse is l[0].First
                if (sampleCount > minimumLength)
                {
                    // Adds oldIndex to the list-relative index; the marker's Value is the fall
                    // percentage.
                    int startIndex = (int)oldIndex + list[0].FirstIndex;
                    DataIndexRange<double> markerPositionAndAlgorhytmValue =
                        new DataIndexRange<double>(pair.Second, startIndex, startIndex + (int)(sampleCount) - 1);
                    markerFound(this, new EventArgs<DataIndexRange<double>>(markerPositionAndAlgorhytmValue));
                }
                //Remove processed items from list
                list.RemoveRange(0, pair.First + 1);
            }
        }

        /// <summary>
        /// Scans forward from list[0], expressing each segment's end value as a percent of
        /// list[0].FirstValue. The scan stops when that percent exceeds 100 or climbs more than
        /// minimumRise above the lowest seen. Each new low recomputes fall, and its index is kept
        /// when fall reaches minimumFall. Example with a start of 100 and minimumRise 10: ends of
        /// 80, 85, 60 and 95 set lows at 80 and 60, ignore 85, and stop at 95, so index is 2 if its
        /// fall qualifies. Index is -1 when no low qualifies.
        /// </summary>
        private BraneRix.ComponentModel.Pair<int, double> GetFeasibleIndexAndFall()
        {
            int k;
            int index = -1;
            double fall = -1;
            double l = list[0].FirstValue;
            // Starting at 100 means only an end value below the start value counts as a low.
            double min = 100;
            for (k = 0; k < list.Count; k++)
            {
                double per = 100 * list[k].LastValue / l;
                if (per > 100 || per > min + this.minimumRise)
                {
                    break;
                }

                if (per < min)
                {
                    min = 100 * list[k].LastValue / l;
                    fall = 100 * SamplesInRange.CalculateFall(l, list[k].LastValue) / l;
                    if (fall >= minimumFall)
                    {
                        index = k;
                    }
                }
            }
            return new BraneRix.ComponentModel.Pair<int, double>(index, fall);
        }

        /// <summary>
        /// Decides whether the segment just closed ends the collected wave. That happens for a flat
        /// segment longer than maximumFlatLength, a flat segment longer than secondFlatLength after
        /// at least one rise, or a second rise since the last fall. A segment for which this
        /// returns true is not stored in list.
        /// </summary>
        private bool IsValidPulsewave()
        {
            // With nothing collected there is nothing to end, and rises is left unchanged.
            if (list.Count == 0)
            {
                return false;
            }

            if (pendingWave.IsFalling)
            {
                rises = 0;
            }
            else if (pendingWave.IsRising)
            {
                rises++;
            }
            return ((pendingWave.IsFlat && pendingWave.Count > maximumFlatLength)
                 || (pendingWave.IsFlat && rises > 0 && pendingWave.Count > secondFlatLength)
                 || (rises >= 2));
        }

        /// <summary>
        /// Occurs when found.
        /// <remarks>
        /// class DataIndexRange : Value = fall of the pulse wave, FirstIndex = pulse wave first index, 
        /// LastIndex = pulse wave last index
        /// </remarks>
        /// </summary>
        public event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound
        {
            // Lock-free subscription: the combined delegate is swapped in with CompareExchange and
            // retried if another thread changed the field between the read and the swap.
            add
            {
                EventHandler<EventArgs<DataIndexRange<double>>> previousHandler;
                EventHandler<EventArgs<DataIndexRange<double>>> currentHandler = markerFound;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<EventArgs<DataIndexRange<double>>> combinedHandler = (EventHandler<EventArgs<DataIndexRange<double>>>)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref markerFound, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler<EventArgs<DataIndexRange<double>>> previousHandler;
                EventHandler<EventArgs<DataIndexRange<double>>> currentHandler = markerFound;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler<EventArgs<DataIndexRange<double>>> combinedHandler = (EventHandler<EventArgs<DataIndexRange<double>>>)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref markerFound, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap retry as MarkerFound.
        /// </summary>
        public event EventHandler Finalized
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = finalized;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler combinedHandler = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref finalized, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = finalized;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler combinedHandler = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref finalized, combinedHandler, previousHandler);
                }
                while (currentHandler != previousHandler);
            }
        }

        /// <summary>
        /// The default value of <paramref name="minimumFall"/> parameter is <see cref="DefaultMinimumFall"/>.
        /// The default value of <paramref name="longestPlateauDuration"/> parameter is <see cref="DefaultLongestPlateauDuration"/>.
        /// The default value of <paramref name="shortestDuration"/> parameter is <see cref="DefaultShortestDuration"/> 
        /// </summary>
        public PulseWaveLocator(double samplingRate, double minimumFall, double minimumRise, double shortestDuration, double longestPlateauDuration)
        {
            this.minimumFall = minimumFall;
            this.minimumRise = minimumRise;
            //plus one to be on the safer side
            this.maximumFlatLength = (int)(samplingRate * longestPlateauDuration + 1);
            // Caps the plateau allowed after a rise at about 3 seconds but never above
            // maximumFlatLength. At 100 samples per second with a 5 second plateau,
            // maximumFlatLength is 501 and this is 301; minimumLength for 3 seconds is also 301.
            this.secondFlatLength = Math.Min(this.maximumFlatLength, (int)(samplingRate * 3 + 1));
            this.minimumLength = (int)(samplingRate * shortestDuration + 1);
            // Puts the locator in its start state so Process can be called without a separate
            // Initialize.
            Initialize(0);
        }

        #region ISamplesProcessor Members

        /// <summary>
        /// Resets all per-stream state; collected but unreported segments are dropped.
        /// </summary>
        public void Initialize(int startIndex)
        {
            oldIndex = startIndex;
            rises = 0;
            list = new List<SamplesInRange>();
            pendingWave = null;
        }

        /// <summary>
        /// Segments carry over between calls, so a wave may span several buffers.
        /// </summary>
        public void Process(double[] data)
        {
            foreach (double item in data)
            {
                double x = (double)item;
                // Rounds with Math.Round's default ties-to-even rule, so variations that round to
                // the same whole number count as flat.
                double d = Math.Round(x, 0);
                if (this.pendingWave == null)
                {
                    this.pendingWave = new SamplesInRange(d);
                }
                else if (this.pendingWave.Count == 1)
                {
                    // The second sample fixes the segment's direction, so end checks start only
                    // once a segment holds two samples.
                    this.pendingWave.Add(d);
                }
                else
                {
                    //The pending wave ends when the sample changes its direction
                    bool isWaveEnd = (this.pendingWave.IsFlat && d != this.pendingWave.LastValue)
                        || (this.pendingWave.IsRising && d <= this.pendingWave.LastValue)
                        || (this.pendingWave.IsFalling && d >= this.pendingWave.LastValue);
                    if (!isWaveEnd)
                    {
                        pendingWave.Add(d);
                        continue;
                    }
                    // A terminating segment triggers evaluation of list; any other closed segment
                    // joins list.
                    if (IsValidPulsewave())
                    {
                        AddValidSequenceAndRemoveSamples();
                    }
                    else
                    {
                        this.list.Add(this.pendingWave);
                    }
                    // The next segment starts from the previous segment's last value and LastIndex
                    // together with the new sample.
                    this.pendingWave = new SamplesInRange(this.pendingWave.LastValue, d, this.pendingWave.LastIndex);
                }
            }
        }

        public void Finalize(int stopIndex)
        {
            // An unfinished falling segment can still complete a wave, so it is kept; an
            // unfinished rising or flat one is dropped.
            if (this.pendingWave != null && this.pendingWave.IsFalling)
            {
                this.list.Add(this.pendingWave);
            }
            // Evaluates list without a terminating segment; list ends up empty, but pendingWave is
            // not cleared.
            AddValidSequenceAndRemoveSamples();
            if (finalized != null)
            {
                finalized(this, new EventArgs());
            }
        }

        #endregion
    }
}
