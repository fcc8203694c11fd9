using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraneRix.Statistics.PAP
{
    /// <summary>
    /// A period of time at which a custom PAP mode was set.
    /// </summary>
    public class CustomPapPeriod : PapPeriod
    {
        /// <summary>
        /// The setting is fixed at construction, and Clone copies it into a new instance.
        /// </summary>
        private readonly float _setting;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomPapPeriod() : this(0, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="setting">Setting for the current range of periods.</param>
        /// <param name="period">Period into night at which the PAP was in effect.</param>
        /// <param name="oxygen">The oxygen level in percent or <code>null</code> if oxygen is turned off.</param>
        public CustomPapPeriod(float setting, Period period, float? oxygen = null)
        {
            _setting = setting;
            this.Period = period;
            this.Oxygen = oxygen;
        }

        /// <inheritdoc />
        public override bool HasTheSameValueAs(PapPeriod other)
        {
            // Only another CustomPapPeriod can match, and oxygen is not compared.
            return other is CustomPapPeriod p && HasTheSameValuesAs(p.Setting);
        }

        /// <inheritdoc />
        public override bool HasPressure => Setting > PapPeriod.PressureAccuracy;

        /// <summary>
        /// Determines if this period has the same setting as the given value.
        /// </summary>
        /// <param name="that">The setting to compare with.</param>
        /// <returns><code>true</code> if the settings are equal within accuracy.</returns>
        public bool HasTheSameValuesAs(float that)
        {
            // Oxygen plays no part here, though CompareTo uses it as a tie-break.
            return IsEqualWithinAccuracy(Setting, that);
        }

        /// <inheritdoc />
        public override PapPeriod Clone()
        {
            return new CustomPapPeriod(Setting, Period, Oxygen);
        }

        /// <inheritdoc />
        public override string ToFormattedValues(Func<double, string> format)
        {
            return format(Setting);
        }

        /// <inheritdoc />
        public override string Label => Strings.Setting;

        /// <inheritdoc />
        public override string Name => "Custom";

        /// <inheritdoc />
        public override Dictionary<string, string> Properties
        {
            get
            {
                // Oxygen entries are copied first. Adding "Setting" with Add throws if
                // BuildOxygenProperties already produced that key. The value uses the current
                // culture.
                var ps = new Dictionary<string, string>(BuildOxygenProperties())
                {
                    {"Setting", Setting.ToString(CultureInfo.CurrentCulture)}
                };
                return ps;
            }
        }

        /// <inheritdoc />
        public override int CompareTo(object obj)
        {
            // Null or a different period type makes this instance sort after it.
            var period = obj as CustomPapPeriod;
            if (period == null) return 1;
            // The setting decides first and oxygen breaks ties.
            var compare = CompareWithinAccuracy(Setting, period.Setting);
            if (compare != 0) return compare;
            return CompareNullableWithinAccuracy(Oxygen, period.Oxygen);
        }

        /// <summary>
        /// Setting for the current range of periods.
        /// </summary>
        public float Setting => _setting;
    }
}
