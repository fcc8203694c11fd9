using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraneRix.Statistics.PAP
{
    /// <summary>
    /// A period of time at which the CPAP was set.
    /// </summary>
    public class CPapPeriod : PapPeriod
    {
        /// <summary>
        /// The pressure is fixed at construction, and Clone copies it into a new instance.
        /// </summary>
        private readonly float _pressure;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CPapPeriod() : this(0, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pressure">PAP in cmH2O.</param>
        /// <param name="period">Period into night at which the PAP was in effect.</param>
        /// <param name="oxygen">The oxygen level in percent or <code>null</code> if oxygen is turned off.</param>
        public CPapPeriod(float pressure, Period period, float? oxygen = null)
        {
            _pressure = pressure;
            this.Period = period;
            this.Oxygen = oxygen;
        }

        /// <inheritdoc />
        public override bool HasTheSameValueAs(PapPeriod other)
        {
            // A BiPapPeriod with equal inspiratory and expiratory pressure still does not match,
            // because the type must be CPapPeriod.
            return other is CPapPeriod p && HasTheSameValueAs(p.Pressure);
        }

        /// <summary>
        /// Determines if this period has the same value as another with floats.
        /// </summary>
        /// <param name="pressure">The pressure in cmH2O.</param>
        /// <returns><code>true</code> if the two periods have the same value.</returns>
        public bool HasTheSameValueAs(float pressure)
        {
            // Oxygen plays no part in this test, unlike CompareTo.
            return IsEqualWithinAccuracy(Pressure, pressure);
        }

        /// <inheritdoc />
        public override bool HasPressure => Pressure > PapPeriod.PressureAccuracy;

        /// <inheritdoc />
        public override PapPeriod Clone()
        {
            return new CPapPeriod(Pressure, Period, Oxygen);
        }

        /// <inheritdoc />
        public override string ToFormattedValues(Func<double, string> format)
        {
            return format(Pressure);
        }

        /// <summary>
        /// PAP in cmH2O.
        /// </summary>
        public float Pressure => _pressure;

        /// <inheritdoc />
        public override string Name => "CPAP";

        /// <inheritdoc />
        public override Dictionary<string, string> Properties
        {
            get
            {
                // Oxygen entries are copied first. Adding "Pressure" with Add throws if
                // BuildOxygenProperties already produced that key. The value is formatted in the
                // current culture.
                var ps = new Dictionary<string, string>(BuildOxygenProperties())
                {
                    {"Pressure", Pressure.ToString(CultureInfo.CurrentCulture)}
                };
                return ps;
            }
        }

        /// <inheritdoc />
        public override string Label => Strings.Label_Pressure;

        /// <inheritdoc />
        public override int CompareTo(object obj)
        {
            // Null or any other period type sorts before this instance.
            var period = obj as CPapPeriod;
            if (period == null) return 1;
            var compare = CompareWithinAccuracy(Pressure, period.Pressure);
            // Pressure decides first and oxygen breaks ties.
            return compare != 0 ? compare : CompareNullableWithinAccuracy(Oxygen, period.Oxygen);
        }
    }
}
