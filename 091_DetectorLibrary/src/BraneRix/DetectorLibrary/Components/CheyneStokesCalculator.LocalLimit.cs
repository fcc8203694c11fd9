// Written from its callers: the rest of CheyneStokesCalculator.LocalLimit, one side of a
// crescendo-decrescendo cycle read from its peak breath outward. A breath lower than the lowest so far (by more
// than the 5 percent dead band) continues the side's slope and goes on Ascending (read toward the peak the
// amplitudes ascend); a breath higher than it (by more than 5 percent) goes against the slope and goes on
// Descending; within the band it is almost flat and stays on the slope.
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public partial class CheyneStokesCalculator
    {
        private sealed partial class LocalLimit
        {
            private int _localMinima;
            private double _reverseVariability;
            private int _flatRun;
            private int _longestFlatRun;
            private int _ascendingRun;
            private int _longestAscendingRun;
            private int _descendingRun;
            private int _longestDescendingRun;

            public Stack<double> Ascending
            {
                get { return _ascending; }
                private set { _ascending = value; }
            }

            public Stack<double> Descending
            {
                get { return _descending; }
                private set { _descending = value; }
            }

            /// <summary>
            /// How many times the side turns up again after falling (local minima passed).
            /// </summary>
            public int LocalMinimum
            {
                get { return _localMinima; }
            }

            /// <summary>
            /// Walks breaths[from] to breaths[to] (inclusive, either direction) away from the peak.
            /// </summary>
            public void ExpandTo(IList<DataIndexRange<double>> breaths, int from, int to)
            {
                int step = from <= to ? 1 : -1;
                for (int i = from; i != to + step; i += step)
                {
                    Add(breaths[i].Value);
                }
                _totalVariability = double.NaN;
            }

            private void Add(double value)
            {
                if (value < 0.95 * _lowest || value <= 1.05 * _lowest)
                {
                    if (value < 0.95 * _lowest)
                    {
                        _numberOfDecreases++;
                        _flatRun = 0;
                    }
                    else
                    {
                        _numberOfNeutrals++;
                        _flatRun++;
                        _longestFlatRun = Math.Max(_longestFlatRun, _flatRun);
                    }
                    Ascending.Push(value);
                    _lowest = Math.Min(_lowest, value);
                    _ambiguos = false;
                    _descendingRun = 0;
                    _ascendingRun++;
                    _longestAscendingRun = Math.Max(_longestAscendingRun, _ascendingRun);
                    return;
                }

                // Against the slope: the first such breath after the slope marks a local minimum.
                if (!_ambiguos)
                {
                    _localMinima++;
                    _ambiguos = true;
                }
                _numberOfIncreases++;
                _reverseVariability += value - _lowest;
                Descending.Push(value);
                _flatRun = 0;
                _ascendingRun = 0;
                _descendingRun++;
                _longestDescendingRun = Math.Max(_longestDescendingRun, _descendingRun);
            }

            /// <summary>
            /// The amplitude the slope covers: the sum of the steps between the breaths on Ascending.
            /// </summary>
            public double GetTotalVariability()
            {
                if (double.IsNaN(_totalVariability))
                {
                    _totalVariability = 0;
                    double? previous = null;
                    foreach (double value in Ascending)
                    {
                        if (previous.HasValue)
                        {
                            _totalVariability += Math.Abs(previous.Value - value);
                        }
                        previous = value;
                    }
                }
                return _totalVariability;
            }

            /// <summary>
            /// The amplitude going against the slope: how far each Descending breath stood above the lowest
            /// breath before it.
            /// </summary>
            public double GetTotalReverseVariability()
            {
                return _reverseVariability;
            }

            /// <summary>
            /// A run of three or more almost flat breaths that makes half the side or more.
            /// </summary>
            public bool ContainsAnAlmostFlatSectionTooLong()
            {
                int steps = Ascending.Count - 1 + Descending.Count;
                return _longestFlatRun >= 3 && 2 * _longestFlatRun >= steps;
            }

            /// <summary>
            /// The side never falls below half its peak: too low a drop for a waxing or waning side.
            /// </summary>
            public bool ContainsTooLowDrop()
            {
                return _lowest > 0.5 * _highest;
            }

            public bool ContainsDescendingSectionLongerThanAscendingSection()
            {
                return _longestDescendingRun > _longestAscendingRun;
            }
        }
    }
}
