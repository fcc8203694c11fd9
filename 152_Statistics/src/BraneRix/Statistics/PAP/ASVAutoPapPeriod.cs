using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Statistics.PAP
{
    /// <summary>
    /// A period with pressure for an ASV device in auto-mode (AutoPap or Intellipap).
    /// </summary>
    public class ASVAutoPapPeriod: PapPeriod
    {
        private readonly float _maxExpiratory;
        private readonly float _minExpiratory;
        private readonly float _maxPs;
        private readonly float _minPs;

        /// <summary>
        /// All pressures are zero, with no period and no oxygen.
        /// </summary>
        public ASVAutoPapPeriod()
            : this(0, 0, 0, 0, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of an ASVAutoPapPeriod.
        /// </summary>
        /// <param name="maxExpiratory">The maximum value of the expiratory pressure in a period.</param>
        /// <param name="minExpiratory">The minimum value of the expiratory pressure in a period.</param>
        /// <param name="maxPs">The maximum pressure support (maxIPAP - minEPAP) in a period.</param>
        /// <param name="minPs">The minimum pressure support (maxIPAP - minEPAP) in a period.</param>
        /// <param name="period">The period corresponding to these pressures.</param>
        /// <param name="oxygen"> The oxygen flow</param>
        public ASVAutoPapPeriod(float maxExpiratory, float minExpiratory, float maxPs, float minPs, Period period, float? oxygen = null)
        {
            _maxExpiratory = maxExpiratory;
            _minExpiratory = minExpiratory;
            _maxPs = maxPs;
            _minPs = minPs;
            Period = period;
            Oxygen = oxygen;
        }

        /// <summary>
        /// Gets the maximum value of the maximum expiratory pressure range used by the device.
        /// </summary>
        public float MaxExpiratory { get { return _maxExpiratory; } }

        /// <summary>
        /// Gets the minimum value of the minimum expiratory pressure range used by the device.
        /// </summary>
        public float MinExpiratory { get { return _minExpiratory; } }

        /// <summary>
        /// Gets the maximum value of the pressure support range used by the device.
        /// </summary>
        public float MaxPS { get { return _maxPs; } }

        /// <summary>
        /// Gets the minimum value of the pressure support range used by the device.
        /// </summary>
        public float MinPS { get { return _minPs; } }


        public override bool HasTheSameValueAs(PapPeriod other)
        {
            // A period of any other PapPeriod type is never equal, even when the numbers match.
            var period = other as ASVAutoPapPeriod;
            return period != null && HasTheSameValueAs(period.MaxExpiratory, period.MinExpiratory, period.MaxPS, period.MinPS);
        }

        /// <summary>
        /// Returns value indicating whether the specified pressures are the same as this pressures.
        /// </summary>
        /// <param name="maxEpap">The maximum value of the expiratory pressure range.</param>
        /// <param name="minEpap">The minimum value of the expiratory pressure range.</param>
        /// <param name="maxPs">The maximum pressure support value.</param>
        /// <param name="minPs">The minimum pressure support value.</param>
        public bool HasTheSameValueAs(float maxEpap, float minEpap, float maxPs, float minPs)
        {
            // Oxygen is not compared, so periods that differ only in oxygen count as having the
            // same value.
            return IsEqualWithinAccuracy(MinPS, minPs)
                   && IsEqualWithinAccuracy(MaxPS, maxPs)
                   && IsEqualWithinAccuracy(MinExpiratory, minEpap)
                   && IsEqualWithinAccuracy(MaxExpiratory, maxEpap);
        }

        public override bool HasPressure => MaxPS + MinPS + MaxExpiratory*MinExpiratory > PressureAccuracy;

        public override PapPeriod Clone()
        {
            // Oxygen is carried over so that the clone orders equal to its source in CompareTo.
            return new ASVAutoPapPeriod(MaxExpiratory, MinExpiratory, MaxPS, MinPS, Period, Oxygen);
        }

        public override string ToFormattedValues(Func<double, string> format)
        {
            // The order matches Label: max EPAP, min EPAP, max PS, min PS. With ToString as the
            // format, 10, 5, 8 and 3 give "10/5/8/3".
            return format(MaxExpiratory) + @"/" + format(MinExpiratory) + @"/" + format(MaxPS) + @"/" + format(MinPS);
        }

        public override string Label => Strings.MaxMinEPAP + @"/" + Strings.MaxMinPS;

        public override string Name => "AutoASV";

        /// <summary>
        /// The initializer uses Add, so a key already returned by BuildOxygenProperties would
        /// throw. Keys are exact strings, including the trailing space in the EPAP keys.
        /// </summary>
        public override Dictionary<string, string> Properties => new Dictionary<string, string>(BuildOxygenProperties())
        {
            {"MaxEPAP ", MaxExpiratory.ToString(CultureInfo.CurrentCulture)},
            {"MinEPAP ", MinExpiratory.ToString(CultureInfo.CurrentCulture)},
            {"Max_PS", MaxPS.ToString(CultureInfo.CurrentCulture)},
            {"Min_PS", MinPS.ToString(CultureInfo.CurrentCulture)}
        };

        public override int CompareTo(object obj)
        {
            // Null or any other type returns 1, which places this period after it.
            var toCompare = obj as ASVAutoPapPeriod;
            if (toCompare == null)
            {
                return 1;
            }

            // Sort keys in order are max EPAP, min EPAP, max PS, min PS, then oxygen. Unlike in
            // HasTheSameValueAs, oxygen takes part here.
            var ret = CompareWithinAccuracy(MaxExpiratory, toCompare.MaxExpiratory);
            if (ret != 0)
            {
                return ret;
            }
            ret = CompareWithinAccuracy(MinExpiratory, toCompare.MinExpiratory);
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
    /// Px for period with ASV pressures in auto-mode (AutoPap or Intellipap).
    /// </summary>
    public class ASVAutoPapPeriods : PapPeriods<ASVAutoPapPeriod>
    {
        /// <summary>
        /// Property values are read from Root only.
        /// </summary>
        public ASVAutoPapPeriods(ASVAutoPapPeriod item)
            : base(item)
        {
        }

        /// <summary>
        /// Gets the maximum value of the maximum expiratory pressure range used by the device.
        /// </summary>
        public float MaxExpiratory => Root.MaxExpiratory;

        /// <summary>
        /// Gets the minimum value of the minimum expiratory pressure range used by the device.
        /// </summary>
        public float MinExpiratory => Root.MinExpiratory;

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
