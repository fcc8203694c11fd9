using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraneRix.Statistics.PAP
{
    /// <summary>
    /// Represents a "PAP period" for use in an AutoSet Machine
    /// AutoSet machines have Max and Min APAP prescriptions.
    /// </summary>
    public class AutoSetPapPeriod : PapPeriod
    {
        /// <summary>
        /// Both settings are fixed at construction; Clone builds a new instance from them rather
        /// than sharing state.
        /// </summary>
        private readonly float _maxAper;
        private readonly float _minAper;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AutoSetPapPeriod() : this(0, 0, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="maxAPAP">The maximum APAP in cmH20.</param>
        /// <param name="minAPAP">The minimum APAP in cmH20.</param>
        /// <param name="period">The period.</param>
        /// <param name="oxygen">The oxygen level in percent or <code>null</code> if oxygen is turned off.</param>
        public AutoSetPapPeriod(float maxAPAP, float minAPAP, Period period, float? oxygen = null)
        {
            _maxAper = maxAPAP;
            _minAper = minAPAP;
            this.Period = period;
            this.Oxygen = oxygen;
        }

        /// <summary>
        /// The maximum PAP in cmH2O.
        /// </summary>
        public float MaxAPAP => _maxAper;

        /// <summary>
        /// The minimum PAP in cmH2O.
        /// </summary>
        public float MinAPAP => _minAper;

        /// <inheritdoc />
        public override bool HasPressure => MaxAPAP + MinAPAP > PapPeriod.PressureAccuracy;

        /// <inheritdoc />
        public override string ToFormattedValues(Func<double, string> format)
        {
            // Maximum comes before minimum, the same order as Label, so the two strings must
            // change together.
            return $"{format(MaxAPAP)}/{format(MinAPAP)}";
        }

        /// <inheritdoc />
        public override string Label => $"{Strings.MaxAPAP}/{Strings.MinAPAP}";

        /// <inheritdoc />
        public override string Name => "AutoSet";

        /// <inheritdoc />
        public override Dictionary<string, string> Properties
        {
            get
            {
                // Oxygen entries are copied first. The pressure keys are then added with Add, so a
                // matching key from BuildOxygenProperties would throw. Values use the current
                // culture, so the decimal separator depends on the machine's locale.
                var ps = new Dictionary<string, string>(BuildOxygenProperties())
                {
                    {"MaxAPAP", MaxAPAP.ToString(CultureInfo.CurrentCulture)},
                    {"MinAPAP", MinAPAP.ToString(CultureInfo.CurrentCulture)}
                };
                return ps;
            }
        }

        /// <inheritdoc />
        public override PapPeriod Clone()
        {
            return new AutoSetPapPeriod(MaxAPAP, MinAPAP, Period, Oxygen);
        }

        /// <inheritdoc />
        public override int CompareTo(object obj)
        {
            // Null or any other period type makes this instance sort after it.
            var period = obj as AutoSetPapPeriod;
            if (period == null) return 1;
            // Ordered by maximum, then minimum, then oxygen.
            var compare = CompareWithinAccuracy(MaxAPAP, period.MaxAPAP);
            if (compare != 0) return compare;
            compare = CompareWithinAccuracy(MinAPAP, period.MinAPAP);
            if (compare != 0) return compare;
            return CompareNullableWithinAccuracy(Oxygen, period.Oxygen);
        }

        /// <summary>
        /// Determines if this period has the same value as another.
        /// </summary>
        /// <param name="maxAPAP">The maximum APAP in cmH2O.</param>
        /// <param name="minAPAP">The minimum APAP in cmH2O.</param>
        /// <returns><code>true</code> if the two periods have the same value, <code>false</code> if not.</returns>
        public bool HasTheSameValueAs(float maxAPAP, float minAPAP)
        {
            // Oxygen is ignored here but not in CompareTo, so two periods can match here and still
            // compare as non-zero.
            return IsEqualWithinAccuracy(this.MaxAPAP, maxAPAP) && IsEqualWithinAccuracy(this.MinAPAP, minAPAP);
        }

        /// <inheritdoc />
        public override bool HasTheSameValueAs(PapPeriod other)
        {
            // Any other period type gives false, even with the same numbers.
            return other is AutoSetPapPeriod p && HasTheSameValueAs(p.MaxAPAP, p.MinAPAP);
        }
    }
}
