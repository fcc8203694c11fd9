/*
 * Converts lengths and weights, stored in meters and kilograms, to and from the display units of a
 * chosen system. Metric shows centimeters and kilograms, US shows inches and pounds.
 */
using System;

namespace BraneRix.ComponentModel
{
    #region SystemUnits class
    public class SystemUnits
    {
        public enum UnitSystem
        {
            Metric,
            US,
        }

        private UnitSystem _system;

        /// <summary>
        /// Metric is the default system.
        /// </summary>
        public SystemUnits()
            : this(UnitSystem.Metric)
        {
        }

        public SystemUnits(UnitSystem system)
        {
            _system = system;
        }

        public UnitSystem System
        {
            get { return _system; }
            set { _system = value; }
        }

        public string LengthUnit
        {
            get
            {
                if (_system == UnitSystem.Metric)
                    return ComponentModel.Resources.Strings.Centimeter;
                return ComponentModel.Resources.Strings.Inch;
            }
        }

        public string WeightUnit
        {
            get
            {
                if (_system == UnitSystem.Metric)
                    return ComponentModel.Resources.Strings.Kilogram;
                return ComponentModel.Resources.Strings.Pounds;
            }
        }

        /// <summary>
        /// Kilograms to display units; US divides by 0.45359237 kg per pound, so 70 kg gives about
        /// 154.32 lb.
        /// </summary>
        public double ToWeight(double weight)
        {
            if (_system == UnitSystem.Metric)
                return weight;
            return weight / 0.45359237;
        }

        /// <summary>
        /// Inverse of ToWeight: about 154.32 lb gives back 70 kg.
        /// </summary>
        public double FromWeight(double weight)
        {
            if (_system == UnitSystem.Metric)
                return weight;
            return weight * 0.45359237;
        }

        /// <summary>
        /// 1.8 m gives 180 cm in Metric or about 70.87 in in US.
        /// </summary>
        public double ToLength(double length)
        {
            if (_system == UnitSystem.Metric)
                // Convert from meters to centimeters
                return length * 100.0;
            // Convert from meters to inches
            return length / 0.0254;
        }

        public double FromLength(double length)
        {
            if (_system == UnitSystem.Metric)
                // Convert from centimeters to meters
                return length / 100.0;
            // Convert from inches to meters
            return length * 0.0254;
        }
    }
    #endregion SystemUnits class
}
