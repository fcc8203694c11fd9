/*
 * Derives a discrete position signal from a vertical and a horizontal input signal.
 * SleepPositionSignal picks the two inputs when signals are set and registers them vertical first.
 * CreateSession then builds a SleepPositionSession in which session 0 is vertical and session 1 is
 * horizontal. Each output sample comes from the pair of input samples at the same index. Their
 * vector is turned into a magnitude and an angle, and the angle picks one of four codes when the
 * vector is long enough; otherwise the sample is 0.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SignalProcessing;
using Lorvitor.UnitConversion;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class SleepPositionSignal : MultipleInputSignal
{
    #region Instance Fields
    private ISignal nativeVerticalSignal;
    private ISignal nativeHorizontalSignal;
    #endregion

    #region Constructors
    public SleepPositionSignal() { }
    #endregion

    #region MultipleInputSignal Members

    public override string GetSignalID()
    {
        return "SS-Ch-EXP-FW";
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.Form);
        Info.Label = "50W";
        Info.Unit = "";
        Info.Type = SignalTypes.PositionDiscrete;
        Info.Scale = 1;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        // Each input is the first of three candidates that is found: the EXP type, then the RO
        // type, then the plain one. When signals is null, both inputs stay null.
        this.nativeVerticalSignal = signals?[SignalType.Parse("EXP-VS", "LA50")] ?? signals?[SignalType.Parse("VS-RO", "LA50")] ?? signals?[SignalType.Parse("VS")];
        this.nativeHorizontalSignal = signals?[SignalType.Parse("EXP-HS", "LA50")] ?? signals?[SignalType.Parse("HS-RO", "LA50")] ?? signals?[SignalType.Parse("HS")];

        // Both inputs are required, and the method returns false before anything is added when
        // either is missing.
        if (nativeVerticalSignal == null || nativeHorizontalSignal == null)
            return false;

        if (nativeVerticalSignal != null) Add(nativeVerticalSignal);
        if (nativeHorizontalSignal != null) Add(nativeHorizontalSignal);

        return true;
    }

    protected override ISession CreateSession(ISession[] sessions)
    {
        // Exactly two sessions are expected, in the order the inputs were added; any other count
        // gives no session.
        if (sessions.Length != 2)
        {
            return null;
        }

        return new SleepPositionSession(sessions[0], sessions[1]);
    }
    #endregion
}

internal sealed class SleepPositionSession : MultipleInputSession
{
    public SleepPositionSession(ISession sessionVertical, ISession sessionHorizontal)
        : base(new[] {sessionVertical, sessionHorizontal})
    {    
    }

    public override double[] ReadSamples(long sampleIndex, long count, ReadOptions options)
    {
        var signalVertical = GetSessionSamples(0, sampleIndex, count, options);
        var signalHorizontal = GetSessionSamples(1, sampleIndex, count, options);

        // The output is cut to the shorter input, and an empty array comes back when either input
        // is empty.
        var length = Math.Min(signalVertical.Length, signalHorizontal.Length);
        if (length > 0)
        {
            var result = new double[length];
            for (int i = 0; i < result.Length; i++)
            {
                var vertical = signalVertical[i];
                var horizontal = signalHorizontal[i];

                // Calculate Magnitude and Angle from vector
                var newMagnitude = 1.0 - Math.Sqrt(Math.Pow(vertical, 2) + Math.Pow(horizontal, 2));
                // atan2 in degrees plus 90 lies between -90 and 270, and the loop folds it into
                // the range -180 to 180. For example, vertical -1 and horizontal 0 give 180 + 90 =
                // 270, which folds to -90 and yields stage 3.
                var newPhase = Math.Atan2(horizontal, vertical) * 180 / Math.PI + 90;

                while (newPhase > 180)
                {
                    newPhase -= 360;
                }                    

                double stage = 0;
                // newMagnitude is 1 minus the vector length, so this test holds when the vector is
                // longer than 0.3; vertical 0 and horizontal 0 give 1 and stage 0. An angle of
                // exactly 45 or -45 gives 6, and exactly 135 or -135 falls through to 9. Vertical
                // 1 and horizontal 0 give an angle of 90 and stage 12.
                if (newMagnitude < 0.7)
                {
                    if (newPhase <= 45 && newPhase >= -45)
                    {
                        stage = 6;
                    }
                    else if (newPhase > 45 && newPhase < 135)
                    {
                        stage = 12;
                    }
                    else if (newPhase < -45 && newPhase > -135)
                    {
                        stage = 3;
                    }
                    else
                    {
                        stage = 9;
                    }
                }
                result[i] = stage;
            }
            return result;
        }
        return new double[0];
    }
}
