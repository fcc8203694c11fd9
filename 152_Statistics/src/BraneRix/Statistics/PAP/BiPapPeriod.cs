using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraneRix.Statistics.PAP
{
    /// <summary>
    /// A period of time at which the BiPAP was set.
    /// </summary>
    public class BiPapPeriod : PapPeriod
    {
        /// <summary>
        /// Both pressures are fixed at construction; Clone copies them into a new instance.
        /// </summary>
        private readonly float _inspiratory;
        private readonly float _expiratory;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BiPapPeriod() : this(0, 0, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inspiratory">Inspiratory PAP in cmH2O.</param>
        /// <param name="expiratory">Expiratory PAP in cmH2O.</param>
        /// <param name="period">Period into night at which the PAP was in effect.</param>
        /// <param name="oxygen">The oxygen level in percent or <code>null</code> if oxygen is turned off.</param>
        public BiPapPeriod(float inspiratory, float expiratory, Period period, float? oxygen = null)
        {
            _inspiratory = inspiratory;
            _expiratory = expiratory;
            this.Period = period;
            this.Oxygen = oxygen;
        }

        /// <summary>
        /// Inspiratory PAP in cmH2O.
        /// </summary>
        public float Inspiratory => _inspiratory;

        /// <summary>
        /// Expiratory PAP in cmH2O.
        /// </summary>
        public float Expiratory => _expiratory;

        /// <inheritdoc />
        public override bool HasTheSameValueAs(PapPeriod other)
        {
            // Only another BiPapPeriod can match; a CPapPeriod with the same pressure on both
            // sides still gives false.
            return other is BiPapPeriod bp && HasTheSameValueAs(bp.Inspiratory, bp.Expiratory);
        }

        /// <summary>
        /// Determines if this period has the same value as another with floats.
        /// </summary>
        /// <param name="inspiratory">The inspiratory prescription in cmH2O.</param>
        /// <param name="expiratory">The expiratory prescription in cmH2O.</param>
        /// <returns><code>true</code> if the two periods have the same value.</returns>
        public bool HasTheSameValueAs(float inspiratory, float expiratory)
        {
            // Oxygen is not part of this test, though CompareTo uses it as the last tie-break.
            return IsEqualWithinAccuracy(Inspiratory, inspiratory) && IsEqualWithinAccuracy(Expiratory, expiratory);
        }

        /// <inheritdoc />
        public override bool HasPressure => Inspiratory + Expiratory > PapPeriod.PressureAccuracy;

        /// <inheritdoc />
        public override PapPeriod Clone()
        {
            return new BiPapPeriod(Inspiratory, Expiratory, Period, Oxygen);
        }

        /// <inheritdoc />
        public override string ToFormattedValues(Func<double, string> format)
        {
            // Inspiratory comes before expiratory, the same order as Label; keep the two in step.
            return $"{format(Inspiratory)}/{format(Expiratory)}";
        }

        /// <inheritdoc />
        public override string Label => $"{Strings.IPAP}/{Strings.EPAP}";

        /// <inheritdoc />
        public override string Name => "BiPAP";

        /// <inheritdoc />
        public override Dictionary<string, string> Properties
        {
            get
            {
                // Oxygen entries come first. The pressure keys are then added with Add, so a
                // duplicate key from BuildOxygenProperties would throw. Values are written in the
                // current culture.
                var ps = new Dictionary<string, string>(BuildOxygenProperties())
                {
                    {"Inspiratory", Inspiratory.ToString(CultureInfo.CurrentCulture)},
                    {"Expiratory", Expiratory.ToString(CultureInfo.CurrentCulture)}
                };
                return ps;
            }
        }

        /// <inheritdoc />
        public override int CompareTo(object obj)
        {
            // Null or a different period type makes this instance sort after it.
            var period = obj as BiPapPeriod;
            if (period == null) return 1;
            // Ordered by inspiratory, then expiratory, then oxygen.
            var compare = CompareWithinAccuracy(Inspiratory, period.Inspiratory);
            if (compare != 0) return compare;
            compare = CompareWithinAccuracy(Expiratory, period.Expiratory);
            if (compare != 0) return compare;
            return CompareNullableWithinAccuracy(Oxygen, period.Oxygen);
        }
    }
}
