/*
 * Produces a hidden-by-default pulse wave amplitude signal from a pleth input. SetSignals picks
 * Pleth, falls back to Pleth2, and adds the result as the only source. ProcessSession opens an
 * output session, then streams the source in blocks of up to 10000 samples through a PlethLocator,
 * whose PlethFound events go to a per-run PulseProcessingState. While the source stays online it
 * polls every 300 ms, and every blocking step is followed by a Cancel check.
 */
using System;
using System.Threading;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary.SignalProcessors;

internal sealed partial class PulseWaveAmplitudeSignal : CachedFileDerivedSignal, ISignalsProvider
{
    #region Fields

    private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(PulseWaveAmplitudeSignal));

    private ISignal _sourceSignal;

    #endregion

    #region Constructor

    public PulseWaveAmplitudeSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new PWASignalPlugin().ID;
    }

    public bool SetSignals(ISignals signals)
    {
        if (signals == null)
        {
            return false;
        }
        // Pleth2 is consulted only when no Pleth signal exists.
        _sourceSignal = signals[SignalTypes.Pleth] ?? signals[SignalTypes.Pleth2];

        if (_sourceSignal == null)
        {
            return false;
        }
        this.Add(_sourceSignal);

        return true;
    }

    protected override bool OnInitialize()
    {
        this.SetSourceType(SourceType.DerivedSignal);
        this.Info.Type = SignalTypes.PlethAmplitude;
        this.Info.Label = "PWA";
        this.Info.Unit = Strings.AngleDegrees;
        // Scale is doubled from whatever value it already holds, not set outright.
        this.Info.Scale *= 2;
        this.Info.HideByDefault = true;

        if (this.Sources.Length != 1)
        {
            return false;
        }

        return true;
    }

    protected override void ProcessSession(Lorvitor.ComponentModel.ISession session)
    {
        // All per-run detection state lives in this fresh object, so each ProcessSession call
        // starts outside a peak with a last value of 0. The window is 0.3 s of samples (e.g. 76 at
        // 256 Hz, truncated), and the histories hold 3 and 4 values.
        var state = new PulseProcessingState();
        state.session = session;
        state.owner = this;
        int idx = 0;
        bool openEnd = true;
        state.inPeak = false;
        state.samplePeriod = 1.0 / session.SamplingRate;
        state.lastValue = 0;
        state.startIndex = 0;
        state.windowSamples = (long)(0.3 * session.SamplingRate);
        state.shortHistory = new CircularArray<double>(3);
        state.longHistory = new CircularArray<double>(4);

        // Skips the work when the active output already draws on this source session and reaches
        // to within one second of the source's stop time; otherwise a new output session starts at
        // the source's start.
        if (this.ActiveSession != null && this.ActiveSession.HasSourceSession(session.Guid))
        {
            if (this.ActiveSession.StopTime.AddSeconds(1) > session.StopTime)
            {
                // The session has already been processed
                return;
            }
        }
        this.CreateSession(session.StartTime, false, session);

        // Two of the locator's parameters are 0.07 s expressed in samples, e.g. 17 at 256 Hz after
        // truncation.
        var locator = new PlethLocator(0.5, 0, (int)(0.07 * session.SamplingRate), (int)(0.07 * session.SamplingRate), 0.3, 10000, false);
        DateTime lastDataTime = DeviceClock.Now;

        locator.PlethFound += state.HandlePlethFound;

        while (openEnd)
        {
            if (Cancel)
            {
                return;
            }
            // idx counts the samples consumed so far; each read asks for the remainder, capped at
            // 10000.
            var remain = session.NumberOfSamples - idx;

            var val = session.ReadSamples(idx, Math.Min(remain, 10000), ReadOptions.Default);

            // An empty read means no new data. An online session sleeps 300 ms and retries, ending
            // once more than 5 s pass since the last data; an offline session ends the loop at
            // once.
            if (val.Length != 0)
            {
                lastDataTime = DeviceClock.Now;

                locator.Process(val);
                idx += val.Length;

                if (Cancel)
                {
                    return;
                }
            }
            else
            {
                if (Cancel)
                {
                    return;
                }

                if (this.SessionOnline(session))
                {
                    if ((DeviceClock.Now - lastDataTime).TotalSeconds > 5)
                    {
                        openEnd = false;
                    }

                    Thread.Sleep(300);

                    if (Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    openEnd = false;
                }
            }
        }
    }

    #endregion

    private sealed partial class PulseProcessingState
    {
        public long startIndex;
        public long windowSamples;
        public Lorvitor.ComponentModel.ISession session;
        public double samplePeriod;
        public bool inPeak;
        public PulseWaveAmplitudeSignal owner;
        public double lastValue;
        public CircularArray<double> shortHistory;
        public CircularArray<double> longHistory;
    }
}
