/*
 * Detects oxygen saturation drops on the stream named by a resource string and reports them to a
 * shared XpneaLinkManager. Initialize tells the link manager whether that stream is usable, which
 * spans lie outside its sessions, and which type it has. It then builds a DesaturationLocator from
 * the settings. Each desaturation the locator raises becomes a time period that is passed to
 * AddDesat. A marker is scored only when AddDesat returns true and the phase was built with
 * scoreOutput set.
 */
using System;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class DesaturationDetectorPhase : SignalAnalysisPhase
    {
        private DesaturationLocator _DesatLocator;
        private readonly DesaturationSettings _Settings;
        private readonly XpneaLinkManager _LinkManager;
        private readonly bool _ScoreOutput;

        public DesaturationDetectorPhase(DesaturationSettings settings, XpneaLinkManager xpneaLinkManager, bool scoreOutput)
        {
            _Settings = settings;
            _LinkManager = xpneaLinkManager;
            _ScoreOutput = scoreOutput;
        }

        #region SignalAnalysisPhase Implementation

        public override bool Initialize()
        {
            bool noError = true;
            
            if (_Settings == null || !Streams.Contains(ResourceStrings.GetString(-138585796)))
            {
                noError = false;
            }
            else
            {
                Streams.Open(ResourceStrings.GetString(-138585796));
                Periods sessions = Streams[ResourceStrings.GetString(-138585796)].Source.Sessions.ToPeriods();
                // The missing spans are the inverse of the source's sessions over Period.Any,
                // meaning all time outside a recorded session.
                _LinkManager.Missing = sessions.Inverted(Period.Any);
                _LinkManager.SpO2Type = ResourceStrings.GetString(-138585796);

                // The settings supply the minimum drop, the shortest desaturation duration and the
                // longest plateau duration.
                _DesatLocator = new DesaturationLocator(Streams[ResourceStrings.GetString(-138585796)].SamplingRate, _Settings.MinimumDrop, _Settings.ShortestDesaturationDuration, _Settings.LongestPlateauDuration);
                _DesatLocator.MarkerFound += new EventHandler<EventArgs<DataIndexRange<double>>>(ReceiveDesaturation);
                ConnectSessionEvents();
            }
            // Set on both paths, so the link manager learns of a missing stream or missing
            // settings even though the phase then does not run.
            _LinkManager.SpO2Missing = !noError;

            return noError;
        }

        public override bool Process()
        {
            double[] read = Streams[ResourceStrings.GetString(-138585796)].Read();
            if (read.Length > 0)
            {
                _DesatLocator.Process(read);
            }

            // As at session ends, reaching the end of the stream finalizes the locator.
            if (Streams[ResourceStrings.GetString(-138585796)].IsAtEnd)
            {
                _DesatLocator.Finalize((int)Streams[ResourceStrings.GetString(-138585796)].Position);
            }

            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            _DesatLocator.Initialize((int)args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _DesatLocator.Finalize((int)args.Position);
        }

        #endregion

        private void ReceiveDesaturation(object sender, EventArgs<DataIndexRange<double>> e)
        {
            IStream spO2 = Streams[ResourceStrings.GetString(-138585796)];
            // The start is moved back by one sample interval, e.g. 0.25 s at 4 Hz, while the end
            // stays at the last sample's time.
            Period desat = new Period(spO2.PositionToTime(e.Data.FirstIndex) - TimeSpan.FromSeconds(1.0/spO2.SamplingRate), spO2.PositionToTime(e.Data.LastIndex));

            // AddDesat runs for every desaturation, whether or not the output is scored.
            bool found = _LinkManager.AddDesat(desat);
            try
            {
                if (found && _ScoreOutput)
                    Scoring.Add(new Marker(desat, FullTypes.OxygenSaturation.Drop, spO2.Type));
            }
            catch { }
        }
    }
}
