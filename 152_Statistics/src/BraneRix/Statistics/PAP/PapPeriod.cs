using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics.PAP {
    public abstract class PapPeriod : IComparable {
		/// <summary>
		/// The pressure has an accuracy of 10^(-2).
		/// </summary>
		public static float PressureAccuracy => (float) Math.Pow(10, -2);
		/// <summary>
		/// The tolerance is 0.01, so 10.004 and 10.012 count as equal while 10.0 and 10.01 may not,
		/// because the comparison is strict.
		/// </summary>
		public const int AllowedPressureDecimalPlaces = 1;
		
		/// <summary>
		/// Computes the absolute difference between the two Pressure.
		/// </summary>
		/// <returns>True when the two pressures absolute difference is smaller than <see cref="PressureAccuracy"/>, false otherwise.</returns>
		public static bool IsEqualWithinAccuracy(float value1, float value2) {
            return Math.Abs(value1 - value2) < PressureAccuracy;
        }

		/// <summary>
		/// Computes the absolute difference between the two Pressure, if they represent numbers.
		/// </summary>
		/// <returns>True when the two pressures absolute difference is smaller than <see cref="PressureAccuracy"/>, false otherwise.
		/// If only one has a value, the function returns false; if neither has, it returns true.</returns>
		public static bool IsNullOrEqualWithinAccuracy(Nullable<float> value1, Nullable<float> value2) {
            if (value1.HasValue && value2.HasValue) {
                return IsEqualWithinAccuracy(value1.Value, value2.Value);
            }
            // This gives true only when both values are absent.
            return value1.HasValue == value2.HasValue;
        }

		protected PapPeriod() {	}
		
		/// <summary>
		/// The time span of this period.
		/// </summary>
		public Period Period { get; set; }

        /// <summary>
        /// The oxygen setting for the period, if it has one.
        /// </summary>
        public Nullable<float> Oxygen { get; set; }
        public bool HasOxygen => Oxygen.HasValue;

		/// <summary>
		/// A flag denoting whether this period is cumulative or instantaneous.
		/// </summary>
		public bool IsCumulative { get; set; } = true;

		public bool HasTheSameExtrasAs(PapPeriod that) {
            // Oxygen is the only extra compared so far, and it uses the same 0.01 tolerance as
            // pressure.
            return IsNullOrEqualWithinAccuracy(this.Oxygen, that.Oxygen);
        }

        /// <summary>
        /// True if the period is set and it has a pressure or an oxygen value, false otherwise.
        /// </summary>
        public bool HasValues {
            get {
                // Without a period nothing counts as set, even when pressure or oxygen values
                // exist.
                if (this.Period == null) {
                    return false;
                }
                bool hasPressure = this.HasPressure;
                if (hasPressure) {
                    return true;
                }

                return this.Oxygen.HasValue;
            }
        }

        internal Dictionary<string, string> BuildOxygenProperties() {
            if (this.Oxygen.HasValue == false) {
                return new Dictionary<string, string>();
            }
            return new Dictionary<string, string> {
                {
                    Strings.Label_Oxygen, Oxygen.Value.ToString(CultureInfo.CurrentCulture)
                }
            };
        }

        /// <summary>
        /// Equality within the tolerance is not transitive: 0.0 equals 0.006, and 0.006 equals
        /// 0.012, but 0.0 and 0.012 differ. Sorting with this may therefore order near-equal values
        /// inconsistently.
        /// </summary>
        internal static int CompareWithinAccuracy(float a, float b) {
            if (IsEqualWithinAccuracy(a, b)) {
                return 0;
            }
            return a.CompareTo(b);
        }

        /// <summary>
        /// An absent value sorts before a present one, and two absent values compare as equal.
        /// </summary>
        internal static int CompareNullableWithinAccuracy(Nullable<float> a, Nullable<float> b) {
            if (a.HasValue && b.HasValue) {
                return CompareWithinAccuracy(a.Value, b.Value);
            }

            if (a.HasValue && b.HasValue == false) {
                return 1;
            }

            if (a.HasValue == false && b.HasValue) {
                return -1;
            }

            return 0;
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            // This throws when Period is null, so it must be set before the period is printed.
            sb.AppendLine("[" + Period.From.ToLongTimeString() + " - " + Period.To.ToLongTimeString() + "]");
            if (Oxygen.HasValue) {
                sb.AppendLine(string.Format("{0}: {1}%", Strings.Label_Oxygen, Oxygen.Value));
            }
            if (HasPressure) {
                sb.AppendLine($"{Label}: " + ToFormattedValues(ReportFormat.Value));
            }
            return sb.ToString();
        }

		/// <summary>
		/// True if the object has pressure values, false otherwise.
		/// </summary>
		public abstract bool HasPressure { get; }
		public abstract PapPeriod Clone();
		public abstract string ToFormattedValues(Func<double, string> format);

		/// <summary>
		/// Human readable pressure name.
		/// </summary>
		public abstract string Label { get; }

		/// <summary>
		/// Name of the pressure.
		/// </summary>
		public abstract string Name { get; }

		public abstract Dictionary<string, string> Properties { get; }
		public abstract bool HasTheSameValueAs(PapPeriod other);
		public abstract int CompareTo(object obj);
	}
}
