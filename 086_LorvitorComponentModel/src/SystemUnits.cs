/*
 * Converts weights and lengths between stored units (kilograms and meters) and the display units
 * of the chosen system: centimeters and kilograms for Metric, inches and pounds for US. To methods
 * convert to display units, From methods convert back, and the unit labels follow the same system.
 */
using System;
using Lorvitor.CommonStrings;
namespace Lorvitor.ComponentModel {
	public class SystemUnits {
		public enum UnitSystem { Metric, US }

		private const double CentimetersInAMeter = 100.0;
		private const double MetersInAnInch = 0.0254;
		private const double KilogramsInAPound = 0.45359237;

		public SystemUnits() : this(UnitSystem.Metric) { }
		public SystemUnits(UnitSystem system) {
			System = system;
		}

		public UnitSystem System { get; set; }
		public string LengthUnit => System == UnitSystem.Metric ? Strings.Centimeter : Strings.Inch;
		public string WeightUnit => System == UnitSystem.Metric ? Strings.Kilogram : Strings.Pounds;

		/// <summary>
		/// In US mode, 70 kg becomes 70 / 0.45359237, about 154.32 lb.
		/// </summary>
		public double ToWeight(double weight) {
			if (System == UnitSystem.Metric) {
				return weight;
			} else {  // Convert from kilogram to pounds
				return weight / KilogramsInAPound;
			}
		}

		public double FromWeight(double weight) {
			if (System == UnitSystem.Metric) {
				return weight;
			} else {  // Convert from pounds to kilogram
				return weight * KilogramsInAPound;
			}
		}

		/// <summary>
		/// For an input of 1.75 m, Metric gives 175 cm and US gives 1.75 / 0.0254, about 68.9 in.
		/// </summary>
		public double ToLength(double length) {
			if (System == UnitSystem.Metric) {
				return length * CentimetersInAMeter;
			} else {  // Convert from meter to inch
				return length / MetersInAnInch;
			}
		}

		/// <summary>
		/// This is the inverse of ToLength, so a Metric input of 175 becomes 1.75 m.
		/// </summary>
		public double FromLength(double length) {
			if (System == UnitSystem.Metric) {
				return length / CentimetersInAMeter;
			} else {  // Convert from inch to meter
				return length * MetersInAnInch;
			}
		}
	}
}
