using Lorvitor.ComponentModel;
using System;
using System.Linq;

namespace BraneRix.Statistics.PAP
{
    using Periods = Lorvitor.ComponentModel.Periods;
    /// <summary>
    /// A static class of methods that allow the calculation of
    /// <see cref="Statistics.CumulativePressureStatistics"/>
    /// from <see cref="Statistics.BiPapPeriods"/> or
    /// <see cref="Statistics.CPapPeriods"/>.
    /// </summary>
    public static class CumulativePressureStatisticsUtilities
    {
        /// <summary>
        /// Candidate steps in ascending order. They are nullable so that FirstOrDefault yields null
        /// when none is large enough (range over 80 with few values); the callers then fall back to
        /// a step of 1.
        /// </summary>
        private static readonly double?[] Granularities100NiceJumps = {0.5, 1, 2, 5, 10};

        /// <summary>
        /// Calculates the cumulative statistics for the provided PAP periods.
        /// </summary>
        /// <param name="cPapPeriods">The C-PAP periods from the machine data.</param>
        /// <param name="biPapPeriods">The BiPAP periods from the machine data.</param>
        /// <returns>The cumulative statistics or <code>null</code> if bad data.</returns>
        public static CumulativePressureStatistics PapPeriodsToCumulativePressureStatistics(CPapPeriods[] cPapPeriods, BiPapPeriods[] biPapPeriods)
        {
            if (cPapPeriods == null) throw new ArgumentNullException(nameof(cPapPeriods));
            if (biPapPeriods == null) throw new ArgumentNullException(nameof(biPapPeriods));
            // Both inputs empty gives an empty statistics object rather than null.
            if (cPapPeriods.Length == 0 && biPapPeriods.Length == 0) return new CumulativePressureStatistics();
            // CPAP-only data fills only CpapEpapCumulativeTime; IpapCumulativeTime stays unset.
            if (biPapPeriods.Length == 0)
            {
                return ProcessPeriods(cPapPeriods);
            }
            else
            {
                // Once any BiPAP data exists, each CPAP setting counts as equal inspiratory and
                // expiratory pressure, so it appears in both curves.
                var cPapPeriodsConverted = ConvertCPapPeriodsToBiPapPeriods(cPapPeriods);
                return ProcessPeriods(biPapPeriods, cPapPeriodsConverted);
            }
        }

        private static CumulativePressureStatistics ProcessPeriods(CPapPeriods[] cPapPeriods)
        {
            var axis = GeneratePressureAxis(cPapPeriods);
            // A total of zero ticks makes every entry 0/0, which gives NaN.
            var total = cPapPeriods.Sum(b => (double)b.TotalDuration.Ticks);
            var cumulativeTime = new double[axis.Length];
            for (var index = 0; index < axis.Length; index++)
            {
                var value = axis[index];
                // This is the fraction of time at or below the axis value. Example: 5 cmH2O for 2
                // h and 8 cmH2O for 6 h gives an axis of 5, 5.5 … 8, with values 0.25 up to 7.5
                // and 1.0 at 8.
                cumulativeTime[index] = cPapPeriods.Where(b => b.Pressure <= value).Sum(b => (double)b.TotalDuration.Ticks) / total;
            }

            return new CumulativePressureStatistics { Pressure = axis, CpapEpapCumulativeTime = cumulativeTime };
        }

        private static CumulativePressureStatistics ProcessPeriods(BiPapPeriods[] periods1, BiPapPeriods[] periods2)
        {
            // BiPAP periods come first, then the converted CPAP periods; both curves share one
            // axis and one total.
            var periods = new BiPapPeriods[periods1.Length + periods2.Length];

            Array.Copy(periods1, periods, periods1.Length);
            Array.Copy(periods2, 0, periods, periods1.Length, periods2.Length);

            var axis = GeneratePressureAxis(periods);
            var total = periods.Sum(b => (double)b.TotalDuration.Ticks);
            var cumulativeTimeInhale = new double[axis.Length];
            var cumulativeTimeExhale = new double[axis.Length];
            for (var index = 0; index < axis.Length; index++)
            {
                var value = axis[index];
                cumulativeTimeInhale[index] = periods.Where(b => b.Inspiratory <= value).Sum(b => (double)b.TotalDuration.Ticks) / total;
                cumulativeTimeExhale[index] =
                    periods.Where(b => b.Expiratory <= value).Sum(b => (double)b.TotalDuration.Ticks) / total;
            }

            return new CumulativePressureStatistics
            {
                Pressure = axis,
                IpapCumulativeTime = cumulativeTimeInhale,
                CpapEpapCumulativeTime = cumulativeTimeExhale
            };
        }

        /// <summary>
        /// Each CPapPeriods becomes one BiPapPeriods. Its first Period seeds the constructor and
        /// the rest are added afterwards.
        /// </summary>
        private static BiPapPeriods[] ConvertCPapPeriodsToBiPapPeriods(CPapPeriods[] cPapPeriods)
        {
            //Create one biPapPeriods for each cPapPeriods
            var biPapPeriods = new BiPapPeriods[cPapPeriods.Length];
            for (var s = 0; s < cPapPeriods.Length; s++)
            {
                var cPapPeriod = cPapPeriods[s];

                // With no periods, Period.Empty is used as the seed.
                var biPapPeriod = new BiPapPeriods(new BiPapPeriod(cPapPeriod.Pressure, cPapPeriod.Pressure, cPapPeriod.Periods.First ?? Period.Empty));
                //Add all cPapPeriods except first
                var periods = new Periods(cPapPeriod.Periods.Count > 1 ? cPapPeriod.Periods.Skip(1) : Array.Empty<Period>());
                biPapPeriod.Periods.Add(periods);
                biPapPeriods[s] = biPapPeriod;
            }

            return biPapPeriods;
        }

        /// <summary>
        /// Generates an axis for the cumulative pressure graphs with a minimum
        /// of eight points.
        /// </summary>
        /// <param name="cPapPeriods">The PAP periods to use as a pressure source.</param>
        /// <returns>The pressure axis.</returns>
        public static double[] GeneratePressureAxis(CPapPeriods[] cPapPeriods)
        {
            if (cPapPeriods == null) throw new ArgumentNullException(nameof(cPapPeriods));

            // The periods are sorted so that First and Last give the lowest and highest pressure.
            // An empty array makes First throw.
            var periods = cPapPeriods.OrderBy(p => p.Pressure).ToList();
            // A single value gives no separation, so the step is 1 and the axis has one point.
            var granularity = MinimumSeparation(periods.Select(p => (double)p.Pressure).ToArray()) ?? 1;

            var pressureAxis = GenerateEvenlySpacedArray(periods.First().Pressure, periods.Last().Pressure, granularity);

            return pressureAxis;
        }

        /// <summary>
        /// Generates an axis for the cumulative pressure graphs with a minimum
        /// of eight points.
        /// </summary>
        /// <param name="biPapPeriods">The PAP periods to use as a pressure source.</param>
        /// <returns>The pressure axis.</returns>
        public static double[] GeneratePressureAxis(BiPapPeriods[] biPapPeriods)
        {
            if (biPapPeriods == null) throw new ArgumentNullException(nameof(biPapPeriods));

            var inspiratory = biPapPeriods.Select(p => (double)p.Inspiratory);
            var expiratory = biPapPeriods.Select(p => (double)p.Expiratory);
            // Inspiratory and expiratory values are pooled, so the axis runs from the lowest EPAP
            // to the highest IPAP.
            var pressure = inspiratory.Concat(expiratory).Distinct().OrderBy(d => d).ToArray();
            var granularity = MinimumSeparation(pressure) ?? 1;

            var pressureAxis = GenerateEvenlySpacedArray(pressure.First(), pressure.Last(), granularity);

            return pressureAxis;
        }

        /// <summary>
        /// Works out an optimal separation for a sorted, distinct, range of
        /// double values. The optimal separation will either be 0.5, 1, 2, 5 or
        /// 10 and it will generate a minimum of eight values over the range.
        /// </summary>
        /// <param name="axisValues">
        /// The source values. These need to be sorted and distinct.
        /// </param>
        /// <returns>
        /// The optimal separation. Returns <code>null</code> if the axis values
        /// only have a single value.
        /// </returns>
        /// <exception cref="ArgumentNullException">If axisValues is null.</exception>
        /// <exception cref="ArgumentException">If axisValues is empty.</exception>
        public static double? MinimumSeparation(double[] axisValues)
        {
            // Return null if there is only a single axis value.

            if (axisValues == null) throw new ArgumentNullException(nameof(axisValues));
            if (axisValues.Length < 1) throw new ArgumentException("Empty axis provided.", nameof(axisValues));
            if (axisValues.Length == 1) return null;

            // Determin the minimum jump required.

            var range = (axisValues[axisValues.Length - 1] - axisValues[0]);
            // The divisor is at least 8. Example: a range of 6 over 3 values gives 0.75, which
            // rounds up to a step of 1; the same range over 20 values gives 6/19 ≈ 0.32, which
            // becomes 0.5.
            var granularity = range / Math.Max(8, axisValues.Length - 1);

            // The jump needs to be at least as much as the granularity.

            return
                Granularities100NiceJumps
                .Where(n => n>= granularity)
                .OrderBy(n => n)
                .FirstOrDefault();
        }

        /// <summary>
        /// Generates an array of evenly separated numbers.
        /// </summary>
        /// <param name="start">The start of the array, the smallest value.</param>
        /// <param name="stop">The end of the array, the highest value.</param>
        /// <param name="jump">The jump between each value.</param>
        /// <returns><code>[start,start+jump,start+2jump,...]</code></returns>
        public static double[] GenerateEvenlySpacedArray(double start, double stop, double jump)
        {
            // A reversed range yields an empty axis.
            if (start > stop)
            {
                return Array.Empty<double>();
            }

            // The +1 includes start. Ceiling keeps a partial last step, so 4 to 10.3 with a step of
            // 1 gives 8 points, 4 to 11, and stop itself is covered by the last point. A thousandth
            // of a step is left to rounding, so 4 to 10.0000001 still gives 7 points.
            var size = (int)Math.Ceiling((stop - start) / jump + 1.0 - 1e-3);
            var axisValues = new double[size];
            for (var index = 0; index < size; index++)
            {
                // Each value is computed from start rather than accumulated, so rounding errors do
                // not build up along the axis.
                axisValues[index] = index == size - 1 ? Math.Max(start + jump * index, stop) : start + jump * index;
            }

            return axisValues;
        }
    }
}
