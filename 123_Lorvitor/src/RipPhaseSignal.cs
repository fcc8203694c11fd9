/*
 * Computes a RIP phase signal at 1 Hz from the calibrated abdomen and thorax belts. SetSignals
 * returns false when a Phase_Ebm signal already exists, and otherwise adds abdomen then thorax as
 * sources. ProcessSession resets _previousEbm, opens an output session, and walks the source
 * session through extended periods of Sources[1], calling ProcessSignal on each. While the session
 * is online it polls every 300 ms, and it gives up after 5 s with no ProcessSignal output.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;

internal sealed partial class RipPhaseSignal : CachedFileDerivedSignal, ISignalsProvider
{
    #region Fields

    /// <summary>
    /// Carries a value across processed periods; it is reset to 0 at the start of each
    /// ProcessSession.
    /// </summary>
    private double _previousEbm = 0;

    private ISignal _thorax;
    private ISignal _abdo;

    #endregion

    #region Constructor

    public RipPhaseSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new RipBeltPhaseSignalPlugin().ID;
    }

    public bool SetSignals(ISignals signals)
    {
        // A null collection, or an existing Phase_Ebm signal, returns false before any belt
        // lookup.
        if (signals == null || signals[SignalTypes.Phase_Ebm] != null)
        {
            return false;
        }

        // Each belt is looked up first as a Thorax-type channel with its calibrated label, then
        // under its own calibrated type.
        _abdo = signals[SignalType.Parse(StandardTypes.Thorax, StandardChannelLabels.Abdomen_Cal)]
                ?? signals[SignalType.Parse(StandardTypes.AbdomenCal)];

        _thorax = signals[SignalType.Parse(StandardTypes.Thorax, StandardChannelLabels.Thorax_Cal)]
                ?? signals[SignalType.Parse(StandardTypes.ThoraxCal)];


        if (_thorax == null || _abdo == null)
        {
            return false;
        }

        this.Add(_abdo);
        this.Add(_thorax);

        return true;
    }

    protected override bool OnInitialize()
    {
        this.SetSourceType(SourceType.DerivedSignal);
        this.SetSamplingRate(1);
        this.Info.Type = SignalType.Parse("RIP", "Phase angle (thorax)");
        this.Info.Label = Strings.RIPPhaseLabel;
        this.Info.Unit = Strings.AngleDegrees;
        this.Info.Format = DataFormat.Float;
        this.Info.Scale = 1.0;
        // Scale ends as 1000 divided by PhysicalMaximum, read after Scale was reset to 1.0.
        this.Info.Scale = 1000.0 / Info.PhysicalMaximum;

        // Initialization reports success only with exactly two sources.
        return this.Sources.Length == 2;
    }

    protected override void ProcessSession(ISession session)
    {
        _previousEbm = 0;

        var sessionStartDate = session.StartTime;
        var passedOnlineTime = true;
        var lastTime = DeviceClock.Now;
        // Skips the work when the active output already draws on this session and reaches to
        // within one second of its stop time.
        if (this.ActiveSession != null && this.ActiveSession.HasSourceSession(session.Guid))
        {
            if (this.ActiveSession.StopTime.AddSeconds(1) > session.StopTime)
            {
                // The session has already been processed
                return;
            }
        }
        this.CreateSession(session.StartTime, false, session);

        while (passedOnlineTime)
        {
            if (Cancel)
            {
                return;
            }

            while (sessionStartDate < session.StopTime)
            {
                if (Cancel)
                {
                    return;
                }

                var maxDuration = TimeSpan.FromSeconds(10.0);
                var subSession = new Period(sessionStartDate, session.StopTime);

                if (!subSession.IsEmpty)
                {
                    // The extended periods of Sources[1] (10 s maximum duration) are intersected
                    // with the span from sessionStartDate to the session stop time.
                    var exPeriods = this.Sources[1].ToExtendedPeriods(maxDuration) & subSession;

                    // No overlap means nothing more to process for now; the inner loop exits and
                    // the online check decides whether to wait.
                    if (exPeriods.Count == 0)
                    {
                        break;
                    }

                    foreach (var period in exPeriods)
                    {
                        if (Cancel)
                        {
                            return;
                        }

                        if (this.ProcessSignal(period, session) > 0)
                        {
                            lastTime = DeviceClock.Now;
                        }
                    }

                    // Advancing to the end of the enclosing period means periods already handled
                    // are not revisited as the session grows.
                    sessionStartDate = exPeriods.Enclosing.To;
                }

                if (Cancel)
                {
                    return;
                }
            }

            // wait 300 ms before we have check again for a new online data
            if (this.SessionOnline(session))
            {
                // lastTime advances only when ProcessSignal returns more than 0, so an online
                // session yielding no results ends after 5 s.
                if ((DeviceClock.Now - lastTime).TotalSeconds > 5)
                {
                    passedOnlineTime = false;
                }

                System.Threading.Thread.Sleep(300);

                // Check if thread has been aborted
                // NOTE: This is required to do a fast shutdown.
                if (Cancel)
                {
                    return;
                }
            }
            else
            {
                passedOnlineTime = false;
            }
        }
    }

    #endregion
}
