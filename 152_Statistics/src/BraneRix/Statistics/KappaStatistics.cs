/*
 * Measures agreement between two marker sources by splitting a time range into fixed-size epochs,
 * labelling each epoch with at most one group per source, and computing Cohen's kappa and percent
 * agreement from the resulting confusion matrix. Calculate drives the flow. GroupMarkersPerEpoch
 * collects each group's marker periods per epoch, and AverageMarkerIndicesAcrossGroups reduces
 * them to one winning group index or -1. The two index arrays are then tallied into an
 * (n+1)-square matrix whose last row and column stand for no group. The marginal helpers and
 * MatrixFrom read OutputLength, so whether that no-group row and column count is fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.Statistics
{
    /// <summary>
    /// Kappa capable of processing one or more marker queries against an annotation
    /// </summary>
    public class KappaStatistics
    {
        /// <summary>
        /// Source whose epoch labels form the rows of the confusion matrix; _comparison supplies
        /// the columns.
        /// </summary>
        private readonly IMarkerQuery _reference;
        private readonly IMarkerQuery _comparison;
        /// <summary>
        /// Groups in matrix order: a group's position here is its row and column index, and index
        /// Length is reserved for epochs with no group.
        /// </summary>
        private readonly Expression[] _groups;
        /// <summary>
        /// When false, the no-group row and column are left out of marginals, totals and the
        /// returned matrix, so only epochs where both sources found a group take part.
        /// </summary>
        private readonly bool _includesEmptyGroup;

        public KappaStatistics(IMarkerQuery reference, IMarkerQuery comparison, Expression[] groups, bool includesEmptyGroup)
        {
            _reference = reference;
            _comparison = comparison;

            if (groups.Length == 0)
            {
                throw new ArgumentException("MultiMarkerKappa must have at least one group", "groups");
            }

            _groups = groups;

            // A single group is always paired with the no-group category, because a 1x1 table
            // would give (a - a) / (a - a), leaving kappa undefined; one group thus yields a 2x2
            // result.
            _includesEmptyGroup = includesEmptyGroup || _groups.Length == 1;
        }

        public KappaStatistics(IMarkerQuery reference, IMarkerQuery comparison, Expression[] groups)
            : this(reference, comparison, groups, false)
        {
        }

        public KappaStatistics(IMarkerQuery reference, IMarkerQuery comparison, Expression group)
            : this(reference, comparison, new [] { group })
        {
        }

        /// <summary>
        /// Builds a labelled matrix without counts, applying the constructor's single-group rule
        /// but never adding the no-group label for two or more groups.
        /// </summary>
        public static ComparisonMatrix EmptyMatrixFrom(Expression[] groups)
        {
            var includesEmptyGroup = groups.Length == 1;
            return MatrixFrom(groups, includesEmptyGroup, null);
        }

        /// <summary>
        /// Index of the extra row and column that count epochs where a source matched none of the
        /// groups.
        /// </summary>
        private int NullGroup => _groups.Length;

        public int OutputLength => _includesEmptyGroup ? (NullGroup + 1) : _groups.Length;

        public ComparisonResults Calculate(TimeSpan epochSize, DateTime from, DateTime to)
        {
            // Both sources are split over the same epochs, so position i in each index array
            // refers to the same time slot.
            var epochs = new Epochs(epochSize, from, to, false);

            var matchedEpochsMarkers = EpochMarkerIndices(_reference, epochs);
            var matchedEpochsAnnotation = EpochMarkerIndices(_comparison, epochs);

            // Always sized with the no-group row and column, even when they are excluded later, so
            // every epoch can be tallied.
            var confusionMatrix = new int[NullGroup + 1, NullGroup + 1];

            int markedEpochs = 0;
            var emptyEpochs = 0;
            for (var i = 0; i < matchedEpochsMarkers.Length; i++)
            {
                // Epochs where both sources chose a group go to markedEpochs; all others,
                // including those where neither did, go to emptyEpochs.
                if (matchedEpochsMarkers[i] != -1 && matchedEpochsAnnotation[i] != -1)
                {
                    markedEpochs++;
                    confusionMatrix[matchedEpochsMarkers[i], matchedEpochsAnnotation[i]]++;
                    continue;
                }

                emptyEpochs++;
                if (matchedEpochsMarkers[i] != -1 && matchedEpochsAnnotation[i] == -1)
                {
                    confusionMatrix[matchedEpochsMarkers[i], NullGroup]++;
                }
                else if (matchedEpochsMarkers[i] == -1 && matchedEpochsAnnotation[i] != -1)
                {
                    confusionMatrix[NullGroup, matchedEpochsAnnotation[i]]++;
                }
                else if (matchedEpochsMarkers[i] == -1 && matchedEpochsAnnotation[i] == -1)
                {
                    confusionMatrix[NullGroup, NullGroup]++;
                }
            }

            int weightedMatch;
            double weightedMismatch;

            var markerMarginals = RowMarginals(confusionMatrix);
            var annotationMarginals = ColumnMarginals(confusionMatrix);

            // Without the no-group category only epochs labelled by both sources count, matching
            // the marginals, which also skip the last row and column.
            var totalCount = _includesEmptyGroup ? markedEpochs + emptyEpochs : markedEpochs;

            var chanceProbabilityMatrix = new double[OutputLength, OutputLength];
            for (var i = 0; i < OutputLength; i++)
            {
                for (var j = 0; j < OutputLength; j++)
                {
                    // Expected count for cell (i,j) under independence: row total times column
                    // total over the grand total, e.g. 4 * 5 / 10 = 2. With a zero total the
                    // floating-point division yields NaN rather than throwing.
                    chanceProbabilityMatrix[i, j] = (double) (markerMarginals[i]*annotationMarginals[j])/totalCount;
                }
            }

            weightedMatch = 0;
            weightedMismatch = 0;
            var nrValues = 0;
            // Observed agreement is the diagonal sum and chance agreement the sum of expected
            // diagonal counts; nrValues counts categories with at least one agreeing epoch.
            for (var i = 0; i < OutputLength; i++)
            {
                var value = confusionMatrix[i, i];
                if (value > 0)
                {
                    weightedMatch += value;
                    nrValues++;
                }
                weightedMismatch += chanceProbabilityMatrix[i, i];
            }

            // Kappa in count form, (observed - expected) / (total - expected). With one group:
            // diagonal 3 and 4, off-diagonal 1 and 2, rows 4 and 6, columns 5 and 5, total 10,
            // expected 2 + 3 = 5, so kappa = (7 - 5) / (10 - 5) = 0.4.
            var kappa = (double)(weightedMatch - weightedMismatch) / (totalCount - weightedMismatch);
            // Reported only when at least two categories have agreeing epochs, otherwise NaN; in
            // the case above it is 7 / 10 = 0.7.
            var percentAgreement = nrValues > 1 ? (double) weightedMatch/totalCount : Double.NaN;
            return new ComparisonResults(kappa, percentAgreement, MatrixFrom(_groups, _includesEmptyGroup, confusionMatrix));
        }

        private static ComparisonMatrix MatrixFrom(Expression[] groups, bool includesEmptyGroup, int[,] confusionMatrix)
        {
            // Labels follow _groups order with null appended as the no-group label, matching the
            // confusion matrix layout.
            var input = new List<Expression>(groups);

            if (includesEmptyGroup)
            {
                input.Add(null);
            }

            var retval = new ComparisonMatrix(input.ToArray());

            // Copies only the labelled top-left square, so without the no-group label its row and
            // column are dropped; a null matrix leaves the values as ComparisonMatrix created
            // them.
            if (confusionMatrix != null)
            {
                for (var i = 0; i < input.Count; i++)
                {
                    for (var j = 0; j < input.Count; j++)
                    {
                        retval.Values[i, j] = confusionMatrix[i, j];
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Sums each column over the first OutputLength rows, giving the comparison source's count
        /// per category.
        /// </summary>
        private int[] ColumnMarginals(int[,] array)
        {
            var marginals = new int[OutputLength];
            for (var i = 0; i < OutputLength; i++)
            {
                var sum = 0;
                for (var j = 0; j < OutputLength; j++)
                {
                    sum += array[j, i];
                }
                marginals[i] = sum;
            }
            return marginals;
        }

        /// <summary>
        /// Sums each row over the first OutputLength columns, giving the reference source's count
        /// per category.
        /// </summary>
        private int[] RowMarginals(int[,] array)
        {
            var marginals = new int[OutputLength];
            for (var i = 0; i < OutputLength; i++)
            {
                var sum = 0;
                for (var j = 0; j < OutputLength; j++)
                {
                    sum += array[i, j];
                }
                marginals[i] = sum;
            }
            return marginals;
        }

        private int[] EpochMarkerIndices(IMarkerQuery query, Epochs epochs)
        {
            var epochMarkerGroups = GroupMarkersPerEpoch(query, epochs);
            return AverageMarkerIndicesAcrossGroups(epochs, epochMarkerGroups);
        }

        /// <summary>
        /// Returns, per epoch and group, the combined periods of that group's markers touching the
        /// epoch, or null where none touch it.
        /// </summary>
        private Lorvitor.ComponentModel.Periods[,] GroupMarkersPerEpoch(IMarkerQuery identity, Epochs epochs)
        {
            var groups = new Lorvitor.ComponentModel.Periods[epochs.Count, _groups.Length];

            for (var i = 0; i < _groups.Length; i++)
            {
                // Markers are searched over the whole epoch range once per group, then spread onto
                // every epoch they cover.
                foreach (var marker in identity.Find(new Period(epochs.StartDate, epochs.EndDate), _groups[i]).ToMarkers())
                {
                    var fromIndex = epochs.IndexOf(marker.Period.From);
                    var toIndex = epochs.IndexOf(marker.Period.To);

                    // A marker running past the last epoch is clipped to it, and one ending
                    // exactly where an epoch starts does not reach into that epoch. With 30-second
                    // epochs from 0, if IndexOf maps a 10 s to 60 s marker's end to epoch 2, which
                    // starts at 60 s, toIndex drops to 1 and epochs 0 and 1 are covered.
                    if (toIndex >= epochs.Count)
                    {
                        toIndex = epochs.Count -1;
                    }
                    else if (epochs[toIndex].From == marker.Period.To)
                    {
                        --toIndex;
                    }

                    for (var e = fromIndex; e <= toIndex; e++)
                    {
                        if (groups[e, i] == null)
                        {
                            groups[e, i] = new Lorvitor.ComponentModel.Periods(marker.Period);
                        }
                        else
                        {
                            groups[e, i].OrWith(marker.Period);
                        }
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// For each epoch, picks the group whose periods cover the most time, or -1 when no group
        /// has any. On equal durations the earlier group wins, because only a strictly longer
        /// duration replaces the winner.
        /// </summary>
        private int[] AverageMarkerIndicesAcrossGroups(Epochs epochs, Lorvitor.ComponentModel.Periods[,] groupPerEpoch)
        {
            var result = new int[epochs.Count];

            for (var i = 0; i < epochs.Count; i++)
            {
                int winner = -1;
                for (var j = 0; j < _groups.Length; j++)
                {
                    if (groupPerEpoch[i, j] != null)
                    {
                        if (winner < 0)
                        {
                            winner = j;
                        }
                        else
                        {
                            var epoch = epochs[i];
                            var previousResult = groupPerEpoch[i, winner];
                            var newResult = groupPerEpoch[i, j];

                            // Both candidates are intersected with the epoch before comparing, so
                            // only time inside this epoch decides the winner.
                            previousResult.AndWith(epoch);
                            newResult.AndWith(epoch);
                            if (newResult.Duration > previousResult.Duration)
                            {
                                winner = j;
                            }
                        }
                    }
                }
                result[i] = winner;
            }
            return result;
        }
    }
}
