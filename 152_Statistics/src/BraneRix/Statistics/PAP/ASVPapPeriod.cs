using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics.PAP
{
    /// <summary>
    /// A period with pressure for an ASV device.
    /// </summary>
    public class ASVPapPeriod : PapPeriod
    {
        private readonly float _maxPs;
        private readonly float _minPs;
        private readonly float _expiratory;

        /// <summary>
        /// All pressures are zero, with no period and no oxygen, so HasPressure is false whenever
        /// PressureAccuracy is not negative.
        /// </summary>
        public ASVPapPeriod()
            : this(0, 0, 0, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of an ASVPapPeriod.
        /// </summary>
        /// <param name="expiratory">The expiratory pressure at a period.</param>
        /// <param name="maxPs">The maximum pressure support (maxIPAP - minEPAP) at a period.</param>
        /// <param name="minPs">The minimum pressure support (maxIPAP - minEPAP) at a period.</param>
        /// <param name="period">The period corresponding to these pressures.</param>
        /// <param name="oxygen">The oxygen flow</param>
        public ASVPapPeriod(float expiratory, float maxPs, float minPs, Period period, float? oxygen = null)
        {
            _expiratory = expiratory;
            _maxPs = maxPs;
            _minPs = minPs;
            Period = period;
            Oxygen = oxygen;
        }

        /// <summary>
        /// Gets the maximum value of the pressure support range used by the device.
        /// </summary>
        public float MaxPS => _maxPs;

        /// <summary>
        /// Gets the minimum value of the pressure support range used by the device.
        /// </summary>
        public float MinPS => _minPs;

        /// <summary>
        /// Gets the expiratory pressure
        /// </summary>
        public float Expiratory => _expiratory;

        /// <summary>
        /// Returns value indicating wherether the specified pressures are the same as this pressures.
        /// </summary>
        /// <param name="expiratory">The expiratory pressure.</param>
        /// <param name="maxPS">The maximum pressure support value.</param>
        /// <param name="minPS">The minimum pressure support value.</param>
        public bool HasTheSameValueAs(float expiratory, float maxPS, float minPS)
        {
            // Oxygen is left out, unlike in CompareTo.
            return IsEqualWithinAccuracy(MinPS, minPS)
                    && IsEqualWithinAccuracy(MaxPS, maxPS)
                    && IsEqualWithinAccuracy(Expiratory, expiratory);
        }

        public override bool HasTheSameValueAs(PapPeriod other)
        {
            // Only another ASVPapPeriod can match, whatever its numbers.
            var period = other as ASVPapPeriod;
            return period != null && HasTheSameValueAs(period.Expiratory, period.MaxPS, period.MinPS);
        }

        /// <summary>
        /// For example, EPAP 5 with PS 10 and 3 sums to 18, which is compared against
        /// PressureAccuracy.
        /// </summary>
        public override bool HasPressure => MaxPS + MinPS + Expiratory > PressureAccuracy;

        public override PapPeriod Clone()
        {
            return new ASVPapPeriod(Expiratory, MaxPS, MinPS, Period, Oxygen);
        }

        public override string ToFormattedValues(Func<double, string> format)
        {
            // The order matches Label: EPAP, max PS, min PS. With ToString as the format, 6, 10
            // and 4 give "6/10/4".
            return format(Expiratory) + "/" + format(MaxPS) + @"/" + format(MinPS);
        }

        public override string Label => Strings.EPAP + @"/" + Strings.MaxMinPS;

        public override string Name => "ASV";

        /// <summary>
        /// Add in the initializer throws on a key already returned by BuildOxygenProperties. The
        /// "EPAP " key keeps its trailing space.
        /// </summary>
        public override Dictionary<string, string> Properties => new Dictionary<string, string>(BuildOxygenProperties())
        {
            {"EPAP ", Expiratory.ToString(CultureInfo.CurrentCulture)},
            {"Max_PS", MaxPS.ToString(CultureInfo.CurrentCulture)},
            {"Min_PS", MinPS.ToString(CultureInfo.CurrentCulture)}
        };

        public override int CompareTo(object obj)
        {
            // Null or another type returns 1. The sort keys are EPAP, max PS, min PS, then oxygen.
            var toCompare = obj as ASVPapPeriod;
            if (toCompare == null)
            {
                return 1;
            }

            var ret = CompareWithinAccuracy(Expiratory, toCompare.Expiratory);
            if (ret != 0)
            {
                return ret;
            }
            ret = CompareWithinAccuracy(MaxPS, toCompare.MaxPS);
            if (ret != 0)
            {
                return ret;
            }
            ret = CompareWithinAccuracy(MinPS, toCompare.MinPS);
            if (ret != 0)
            {
                return ret;
            }
            return CompareNullableWithinAccuracy(Oxygen, toCompare.Oxygen);
        }
    }

    /// <summary>
    /// Px for period with ASV pressures.
    /// </summary>
    public class ASVPapPeriods : PapPeriods<ASVPapPeriod>
    {
        /// <summary>
        /// Property values are read from Root only.
        /// </summary>
        public ASVPapPeriods(ASVPapPeriod item)
            : base(item)
        {
        }

        /// <summary>
        /// Gets the expiratory pressure.
        /// </summary>
        public float Expiratory => Root.Expiratory;

        /// <summary>
        /// Gets the maximum value of the pressure support range used by the device.
        /// </summary>
        public float MaxPS => Root.MaxPS;

        /// <summary>
        /// Gets the minimum value of the pressure support range used by the device.
        /// </summary>
        public float MinPS => Root.MinPS;
    }
}
