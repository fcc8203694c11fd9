/*
 * Finds desaturation events in a stream of saturation samples. Process rounds each sample to a
 * whole number and splits the stream into runs that stay flat, rising or falling. Runs that do not
 * end a candidate are buffered in segments, and a run that does end one makes RaiseMarkers report
 * the deepest qualifying fall through MarkerFound. Initialize sets the index offset and clears
 * state; the constructor calls it with 0. Process may then be called with consecutive blocks, and
 * Finalize flushes a trailing falling run, raises what is left and fires Finalized.
 */
namespace BraneRix.DetectorLibrary.Components
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using ComponentModel;

    public class DesaturationLocator : ISamplesProcessor, IValueRangeLocator
    {
        public const double DefaultMinimumFall = 3;
        public const double DefaultLongestPlateauDuration = 45;
        public const double DefaultShortestDesaturationDuration = 3;
        private long offset;
        private int riseCount;
        private List<SamplesInRange> segments;
        private SamplesInRange current;
        private readonly double minimumFall;
        private readonly int longestPlateau;
        private readonly int longestInitialPlateau;
        private readonly int shortestDesaturation;
        private EventHandler<EventArgs<DataIndexRange<double>>> markerFound;
        private EventHandler finalized;

        /// <summary>
        /// Each duration becomes a sample count plus one. At 1 Hz, a 45-second plateau limit is 46
        /// samples, the initial plateau limit is min(46, 4) = 4, and a 3-second shortest
        /// desaturation is 4.
        /// </summary>
        public DesaturationLocator(double samplingRate, double minimumFall, double shortestDesaturationDuration, double longestPlateauDurationSeconds)
        {
            this.minimumFall = minimumFall;
            longestPlateau = (int) (samplingRate*longestPlateauDurationSeconds + 1);
            // At the beginning of the level block (0%) extend "flatness" to 3 seconds worth of continuous
            // flat samples since sometimes flow/thor seem to wake up at 1 in the evening (level 0%)
            longestInitialPlateau = Math.Min(longestPlateau, (int) (samplingRate*3 + 1));
            shortestDesaturation = (int) (samplingRate*shortestDesaturationDuration + 1);
            Initialize(0);
        }

        /// <summary>
        /// Drops leading runs that are not falling, then takes the deepest fall that starts at the
        /// first run. If no fall reaches minimumFall, the first run is dropped and the search
        /// restarts from the next. Otherwise the runs up to the deepest one are consumed, whether
        /// or not the marker was long enough. The marker's Value is the fall, and its indexes are
        /// shifted by offset. With no MarkerFound subscriber, all buffered runs are discarded.
        /// </summary>
        private void RaiseMarkers()
        {
            while (markerFound != null && segments.Count > 0)
            {
                if (!segments[0].IsFalling)
                {
                    segments.RemoveAt(0);
                    continue;
                }
                var fall = FindDeepestFall();
                if (fall.First < 0)
                {
                    segments.RemoveAt(0);
                    continue;
                }
                // The marker runs from the start of the first segment to the end of the deepest;
                // for example, a start at 10 and an end at 40 give 31 samples.
                var i = segments[fall.First].LastIndex - segments[0].FirstIndex + 1;
                // Only events strictly longer than shortestDesaturation are reported.
                if (i > shortestDesaturation)
                {
                    var mi = (int) offset + segments[0].FirstIndex;
                    var marker = new DataIndexRange<double>(fall.Second, mi, mi + (int) i - 1);
                    markerFound(this, new EventArgs<DataIndexRange<double>>(marker));
                }

                segments.RemoveRange(0, fall.First + 1);
            }
            segments.Clear();
        }

        /// <summary>
        /// Scans runs from the first while tracking the lowest end value. The scan stops at a run
        /// that ends at or above the starting value, or at least 2 above the lowest so far.
        /// Example: with a start of 96 and runs ending at 94, 92 and then 94, the scan stops at the
        /// third run, since 94 ≥ 92 + 2. A new low counts only if its fall reaches minimumFall less
        /// a 0.1 tolerance, and -1 is returned when none does.
        /// </summary>
        private Pair<int, double> FindDeepestFall()
        {
            var index = -1;
            double fall = -1;
            var first = segments[0].FirstValue;
            var minimum = first;
            for (var i = 0; i < segments.Count; i++)
            {
                var flat = segments[i].LastValue >= first || segments[i].LastValue >= minimum + 2;
                if (flat)
                    break;
                if (segments[i].LastValue < minimum)
                {
                    minimum = segments[i].LastValue;
                    fall = SamplesInRange.CalculateFall(first, segments[i].LastValue);
                    if (fall >= minimumFall - 0.1)
                        index = i;
                }
            }
            return new Pair<int, double>(index, fall);
        }

        /// <summary>
        /// Updates riseCount as a side effect: a falling run resets it, a rising run raises it, and
        /// a flat run leaves it unchanged. Process calls this once for each closed run.
        /// </summary>
        private bool EndsCandidate()
        {
            if (current.IsFalling)
                riseCount = 0;
            else if (current.IsRising)
                riseCount++;
            return current.Rise >= 2 // sudden rise
                   || current.IsFlat && current.Count > longestPlateau // too long plateau
                   || current.IsFlat && riseCount > 0 && current.Count > longestInitialPlateau //check the long plateaus at the beginning of the level block
                   || riseCount >= 2 // Fix underestimate flat period when minimum has many samples
                   || (current.FirstValue < 50 || current.LastValue < 50); // New (2011-02-01) - Disallow flat to start or end at less than 50% sat
        }

        public event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound
        {
            // Subscribes without a lock: the delegate list is rebuilt and the compare-exchange
            // retried until no other thread has replaced the field in between.
            add
            {
                EventHandler<EventArgs<DataIndexRange<double>>> o = markerFound;
                EventHandler<EventArgs<DataIndexRange<double>>> a;
                do
                {
                    a = o;
                    EventHandler<EventArgs<DataIndexRange<double>>> o2 = (EventHandler<EventArgs<DataIndexRange<double>>>) Delegate.Combine(a, value);
                    o = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs<DataIndexRange<double>>>>(ref markerFound, o2, a);
                }
                while (o != a);
            }
            remove
            {
                EventHandler<EventArgs<DataIndexRange<double>>> o = markerFound;
                EventHandler<EventArgs<DataIndexRange<double>>> a;
                do
                {
                    a = o;
                    EventHandler<EventArgs<DataIndexRange<double>>> o2 = (EventHandler<EventArgs<DataIndexRange<double>>>) Delegate.Remove(a, value);
                    o = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs<DataIndexRange<double>>>>(ref markerFound, o2, a);
                }
                while (o != a);
            }
        }

        public event EventHandler Finalized
        {
            // Uses the same retry loop as MarkerFound.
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

        /// <summary>
        /// startIndex becomes the offset added to marker indexes, and all runs and the rise counter
        /// are reset.
        /// </summary>
        public void Initialize(int startIndex)
        {
            offset = startIndex;
            riseCount = 0;
            segments = new List<SamplesInRange>();
            current = null;
        }

        public void Process(double[] data)
        {
            foreach (var sample in data)
            {
                var raw = sample;
                // Because of rounding, 95.4 and 94.6 both count as 95 and keep a run flat.
                var value = Math.Round(raw, 0);
                if (current == null)
                    current = new SamplesInRange(value);
                else if (current.Count == 1)
                {
                    // The second sample is always added, since a single sample gives nothing to
                    // compare a direction against.
                    current.Add(value);
                }
                else
                    if (!(current.IsFlat && value != current.LastValue || current.IsRising && value <= current.LastValue ||
                          current.IsFalling && value >= current.LastValue))
                        current.Add(value);
                    else
                    {
                        // A run that ends the candidate is not buffered. The new run starts from
                        // that run's last value, so the boundary value belongs to both runs.
                        if (EndsCandidate())
                            RaiseMarkers();
                        else
                            segments.Add(current);
                        current = new SamplesInRange(current.LastValue, value, current.LastIndex);
                    }
            }
        }

        public void Finalize(int stopIndex)
        {
            // Only a falling trailing run is kept, since a flat or rising run ends no lower than
            // it began.
            if (current != null && current.IsFalling)
                segments.Add(current);
            RaiseMarkers();
            if (finalized != null)
                finalized(this, new EventArgs());
        }
    }
}
