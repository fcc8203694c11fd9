// Written from its callers ImpedanceList, SensorView and SleepHeadControl (GetImpedanceSignal), which name ValueToSensorState(double, bool
// isUnipolar) and FormatImpedanceValue(double, bool) giving a Pair (value, unit)); the class is in no part.
// Impedances are in ohms (as the devices send them, e.g. 10 kOhm as 10000). Limits chosen here:
//   unipolar sensors: Green below 5 kOhm, Yellow below 10 kOhm, Red from 10 kOhm;
//   bipolar sensors (two electrodes in series): Green below 10 kOhm, Yellow below 20 kOhm, Red from 20 kOhm;
//   no measurement (0, negative or NaN): Off.
using System;
using System.Globalization;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Impedance limits of a sensor: the state a measured impedance gives, and its text.
    /// </summary>
    public class ImpedancePeriods
    {
        public const double UnipolarGreenLimit = 5000;
        public const double UnipolarYellowLimit = 10000;
        public const double BipolarGreenLimit = 10000;
        public const double BipolarYellowLimit = 20000;

        // Per trace: the state of the trace's impedance signal at the sheet's time marker.
        private readonly ISignal _impedanceSignal;
        private readonly bool _isUnipolar;

        public ImpedancePeriods(ISignal impedanceSignal, bool isUnipolar)
        {
            _impedanceSignal = impedanceSignal;
            _isUnipolar = isUnipolar;
        }

        /// <summary>Green when the trace has no impedance signal.</summary>
        public SensorState TimeMarkerSensorState { get; private set; } = SensorState.Green;

        /// <summary>Reads the impedance at the time marker; Off where no session covers it.</summary>
        public void TimeMarkerChanged(DateTime time)
        {
            if (_impedanceSignal == null)
                return;
            ISession[] sessions = _impedanceSignal.Sessions.InPeriod(time, time);
            double[] values = sessions.Length > 0 ? sessions[0].ReadSamples(sessions[0].DateToIndex(time), 1, ReadOptions.ReturnFewerSamples) : null;
            TimeMarkerSensorState = values != null && values.Length > 0 ? ValueToSensorState(values[0], _isUnipolar) : SensorState.Off;
        }

        /// <summary>Green, Yellow or Red by the limits of the sensor kind; Off when nothing was measured.</summary>
        public static SensorState ValueToSensorState(double impedance, bool isUnipolar)
        {
            if (double.IsNaN(impedance) || impedance <= 0)
                return SensorState.Off;
            double green = isUnipolar ? UnipolarGreenLimit : BipolarGreenLimit;
            double yellow = isUnipolar ? UnipolarYellowLimit : BipolarYellowLimit;
            if (impedance < green)
                return SensorState.Green;
            return impedance < yellow ? SensorState.Yellow : SensorState.Red;
        }

        /// <summary>
        /// The impedance signal recorded for a signal of the given type: the one whose type is the type's
        /// impedance type; null
        /// when the recording has none.
        /// </summary>
        public static ISignal GetImpedanceSignal(SignalType signalType, ISignals signals)
        {
            return signals[SignalType.GetImpedanceType(signalType.ToString())];
        }

        /// <summary>
        /// The value and its unit: below 1 kOhm in ohms ("850", "Ω"), above in kilo-ohms with one decimal ("4.7", "kΩ");
        /// "-" and "" when nothing was measured.
        /// </summary>
        public static Pair<string, string> FormatImpedanceValue(double impedance, bool isUnipolar)
        {
            if (ValueToSensorState(impedance, isUnipolar) == SensorState.Off)
                return new Pair<string, string>("-", "");
            if (impedance < 1000)
                return new Pair<string, string>(impedance.ToString("0", CultureInfo.CurrentCulture), "Ω");
            return new Pair<string, string>((impedance / 1000).ToString("0.0", CultureInfo.CurrentCulture), "kΩ");
        }
    }
}
