/*
 * Holds the run-tracking state and marker queue shared by the static threshold locators. Derived
 * classes scan samples in Process, updating IsInMarker, StartIndex and CurrentIndex, and hand each
 * finished run to AddMarker. AddMarker joins it with the last queued marker when the gap is at
 * most JoinCount. ProcessQueue then emits every queued marker that no later run can join, through
 * the count filter and the PeriodFound event. Callers use Initialize first, then Process for each
 * data chunk, then Finalize to flush the open run and the last queued marker.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public abstract class StaticThresholdLocatorBase : ISignalToMarkerLocator
    {
        protected bool IsInMarker;
        protected long StartIndex;
        protected long CurrentIndex;
        /// <summary>
        /// Sticky flag that stays set from the first sample beyond the maximum threshold until the
        /// run is reset. Derived classes store its negation as the marker content.
        /// </summary>
        protected bool IsAboveMaximumThreshold;

        long minimumCount;
        long maximumCount;
        long joinCount;
        protected bool UseAbsoluteValue;
        ThresholdOperator thresholdOperator;
        /// <summary>
        /// Backing delegate for the explicitly implemented PeriodFound event.
        /// </summary>
        EventHandler<EventArgs<IndexRange>> periodFound;

        /// <summary>
        /// Finished runs that have not been emitted yet. After ProcessQueue at most one marker
        /// remains, the one that may still be joined.
        /// </summary>
        protected readonly List<IndexRange> Markers = new List<IndexRange>();

        protected StaticThresholdLocatorBase()
        {
        }

        public abstract void Process(double[] data);

        public long MinimumCount
        {
            get { return minimumCount; }
            protected set { minimumCount = value; }
        }
        public long MaximumCount
        {
            get { return maximumCount; }
            protected set { maximumCount = value; }
        }
        public long JoinCount
        {
            get { return joinCount; }
            protected set { joinCount = value; }
        }
        public ThresholdOperator Operator
        {
            get { return thresholdOperator; }
            protected set { thresholdOperator = value; }
        }

        public event EventHandler<EventArgs<IndexRange>> PeriodFound
        {
            add { periodFound += value; }
            remove { periodFound -= value; }
        }

        /// <summary>
        /// Resets all run state and drops queued markers, so no marker from an earlier session can
        /// be emitted or joined.
        /// </summary>
        public virtual void Initialize(long startIndex)
        {
            IsInMarker = false;
            IsAboveMaximumThreshold = false;
            StartIndex = startIndex;
            CurrentIndex = StartIndex;
            Markers.Clear();
        }

        /// <summary>
        /// The run still open at the end is closed with an exclusive end at CurrentIndex. After
        /// ProcessQueue at most one marker is left, and it is emitted here regardless of JoinCount.
        /// stopIndex is not used.
        /// </summary>
        public virtual void Finalize(long stopIndex)
        {
            // fuddle for not yet closed onsets
            if (IsInMarker)
            {
                AddMarker(new ContentRange<bool>(StartIndex, CurrentIndex - StartIndex, !IsAboveMaximumThreshold));
            }

            ProcessQueue();

            if (Markers.Count > 0)
            {
                TestAndScoreMarker(Markers[0]);
                Markers.Clear();
            }
        }

        protected void AddMarker(IndexRange indexMarker)
        {
            if (Markers.Count > 0)
            {
                IndexRange previousMarker = Markers[Markers.Count - 1];
                // Example: JoinCount 2 and previous LastIndex 10. A new marker with FirstIndex 12
                // gives a gap of 2, so the two are unioned. FirstIndex 13 gives 3, so it is queued
                // separately.
                if (indexMarker.FirstIndex - previousMarker.LastIndex <= JoinCount)
                {
                    Markers[Markers.Count - 1] = IndexRange.Union(previousMarker, indexMarker);
                }
                else
                {
                    Markers.Add(indexMarker);
                }
            }
            else
            {
                Markers.Add(indexMarker);
            }
        }

        /// <summary>
        /// All markers except the last are already followed by another marker that did not join
        /// them, so they are final.
        /// </summary>
        protected void ProcessQueue()
        {
            if (Markers.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < Markers.Count - 1; i++)
            {
                TestAndScoreMarker(Markers[i]);
            }

            IndexRange lastMarker = Markers[Markers.Count - 1];
            Markers.Clear();

            // The last marker goes through the count filter once no later run can join it.
            // Otherwise it stays queued for later joins.
            if ((IsInMarker ? StartIndex : CurrentIndex) - lastMarker.LastIndex > JoinCount)
            {
                TestAndScoreMarker(lastMarker);
            }
            else
            {
                Markers.Add(lastMarker);
            }
        }

        protected void TestAndScoreMarker(IndexRange indexMarker)
        {
            // The minimum is inclusive and the maximum exclusive: with MinimumCount 3 and
            // MaximumCount 10, counts 3 to 9 are emitted. Markers outside the range are dropped
            // silently.
            if (indexMarker.Count >= MinimumCount && indexMarker.Count < MaximumCount)
            {
                ScoreMarker(indexMarker);
            }
        }

        protected void ScoreMarker(IndexRange marker)
        {
            // With no subscribers the marker is discarded.
            if (periodFound != null)
            {
                periodFound(this, new EventArgs<IndexRange>(marker));
            }
        }

        /// <summary>
        /// Applies the optional absolute value, then the operator, to both the threshold and the
        /// maximum. An operator outside the four listed cases gives false. A null or NaN maximum
        /// skips the maximum check.
        /// </summary>
        protected bool TestThreshold(double value, double threshold, double? maximumThreshold = null)
        {
            bool returnValue = false;
            if (UseAbsoluteValue)
            {
                value = Math.Abs(value);
            }

            switch (Operator)
            {
                case ThresholdOperator.Greater:
                    returnValue = value > threshold;
                    break;

                case ThresholdOperator.GreaterOrEqual:
                    returnValue = value >= threshold;
                    break;

                case ThresholdOperator.Less:
                    returnValue = value < threshold;
                    break;

                case ThresholdOperator.LessOrEqual:
                    returnValue = value <= threshold;
                    break;
            }

            if (maximumThreshold != null && !double.IsNaN(maximumThreshold.Value))
            {
                switch (Operator)
                {
                    case ThresholdOperator.Greater:
                    case ThresholdOperator.GreaterOrEqual:
                        // For Greater operators, a value above the maximum sets the flag. For Less
                        // operators, a value below it does. The flag is only ever OR-ed, so it is
                        // cleared only by the callers.
                        IsAboveMaximumThreshold = IsAboveMaximumThreshold || (value > maximumThreshold.Value);
                        break;

                    case ThresholdOperator.Less:
                    case ThresholdOperator.LessOrEqual:
                        IsAboveMaximumThreshold = IsAboveMaximumThreshold || (value < maximumThreshold.Value);
                        break;
                }
            }

            return returnValue;
        }
    }
}
