/*
 * Measures breath durations on one stream and stores them in a shared BreathManager. Process reads
 * sample blocks into an XpneaInputProcessor. Each input it raises with more than one sample
 * becomes a BreathPeriod carrying the mean duration of the latest 100 breaths and the input's
 * PeakToPeak. Periods are chained so that each starts where the previous one ended, and
 * StartSession resets both the rolling mean and the chain. Initialize has to succeed before
 * Process or the session handlers run, because it creates the chunker and the queue.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

namespace BraneRix.DetectorLibrary.Phases
{
    public class BreathDurationPhase : SignalAnalysisPhase
    {
        private readonly string _InputType;
        private XpneaInputProcessor _Chunker;
        private double _Total;
        private Queue<double> _Running;
        private Period _Previous;

        private BreathManager _Breaths;

        public BreathDurationPhase(string inputType, BreathManager breaths)
        {
            _InputType = inputType;
            _Breaths = breaths;
        }

        void ReceiveXpneaInput(object sender, XpneaInputEventArgs e)
        {
            if (e.Input.Count > 1)
            {
                // The duration in seconds counts Count+1 samples; e.g. Count 49 at 25 Hz gives
                // 50/25 = 2.0 s.
                double currentDuration = (e.Input.Count + 1) / Input.SamplingRate;
                _Total += currentDuration;
                _Running.Enqueue(currentDuration);
                // Caps the window at 100 breaths, subtracting each dropped value so that _Total
                // stays the sum of the window.
                while (_Running.Count > 100)
                {
                    _Total -= _Running.Dequeue();
                }
                DateTime last = Input.PositionToTime(e.Input.FirstIndex),
                    end = Input.PositionToTime(e.Input.LastIndex);
                // After the first breath of a session, each period begins at the previous period's
                // end, so the recorded periods leave no gaps between breaths.
                if (_Previous != null)
                    last = _Previous.To;
                Period period = new Period(last, end);
                // The reference duration is the window mean; the queue holds at least the value
                // just added, so the division never sees zero.
                _Breaths.AddBreathDuration(new BreathPeriod(period, _Total / _Running.Count, e.Input.PeakToPeak));
                _Previous = period;
            }
        }

        private IStream Input
        {
            get { return Streams[_InputType]; }
        }

        #region SignalAnalysisPhase Implementation

        public override bool Initialize()
        {
            if (!Streams.Contains(_InputType))
                return false;
            else
            {
                Streams.Open(_InputType);
                ConnectSessionEvents();
                _Chunker = new XpneaInputProcessor(Input.SamplingRate);
                _Chunker.MarkerFound += new EventHandler<XpneaInputEventArgs>(ReceiveXpneaInput);

                _Running = new Queue<double>();
                return true;
            }
        }

        public override bool Process()
        {
            double[] read = Input.Read();

            if (read.Length > 0)
            {
                _Chunker.Process(read);
            }
            if(Input.IsAtEnd)
            {
                _Chunker.Finalize((int)Input.Position);
            }
            return !Streams.IsAtEnd;
        }

        // Scores no markers itself.
        public override Expression ScoredMarkers { get { return null; } }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            _Chunker.Initialize((int)args.Position);
            _Total = 0.0;
            _Running.Clear();
            // Clearing _Previous keeps the first breath of a new session from being chained to the
            // last breath of the previous one.
            _Previous = null;
        }
        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _Chunker.Finalize((int)args.Position);
        }

        #endregion
    }
}
