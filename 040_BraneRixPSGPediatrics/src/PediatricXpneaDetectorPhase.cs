/*
 * Sets up and drives the signal-analysis pass that feeds respiratory signals into the pediatric
 * apnea and hypopnea processors. Initialize picks which of the thermistor and flow streams to open
 * and wraps each opened stream with its XpneaInputProcessor in a Processor keyed by signal type.
 * It then builds the apnea and hypopnea processors on those pre-processors, wires their found
 * events to the shared PediatricXpneaManager and records the chosen inputs on it. Process is then
 * called repeatedly: each call reads one block per remaining stream and pushes it through its
 * pre-processor, until every stream has reached its end. Session start and end events from the
 * streams initialize and finalize the matching pre-processor.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;
using System.Collections.Generic;

namespace BraneRix.PSGPediatrics
{
    public class PediatricXpneaDetectorPhase : SignalAnalysisPhase
    {
        /// <summary>
        /// Input names looked up in Streams; they are fixed at construction and let Initialize
        /// choose the wiring.
        /// </summary>
        private readonly string FlowInputType;
        // Finds apnea and hypopnea candidates for the expert phase; scores none itself.
        public override Expression ScoredMarkers => null;
        private readonly string ThermistorInputType;
        /// <summary>
        /// Holds one entry per opened signal type; entries are removed as their streams finish, and
        /// an empty map ends the pass.
        /// </summary>
        private readonly Dictionary<SignalType, Processor> _signalsToProcessors;
        private DetectorLibrary.Components.PediatricApneaHypopneaSettings _settings;

        /// <summary>
        /// Receives every apnea and hypopnea found, and is told which signal types and inputs were
        /// used.
        /// </summary>
        private PediatricXpneaManager _manager;
        private BreathManager _breathManager;

        public PediatricXpneaDetectorPhase(string flowInputType, string thermistorInputType, DetectorLibrary.Components.PediatricApneaHypopneaSettings settings,
            PediatricXpneaManager manager, BreathManager breathManager)
        {
            FlowInputType = flowInputType;
            ThermistorInputType = thermistorInputType;

            _breathManager = breathManager;
            _settings = settings;
            _manager = manager;
            _signalsToProcessors = new Dictionary<SignalType, Processor>();
        }

        /// <summary>
        /// Sets the apnea signal type on the manager, then builds a processor that takes its input
        /// through a new XpneaReferenceProcessor built on preProcessor and the stream's sampling
        /// rate; each apnea it finds goes to the manager via ApneaFound.
        /// </summary>
        private void CreateAndWireApneaProcessor(IStream stream, XpneaInputProcessor preProcessor)
        {
            _manager.ApneaSignalType = stream.Source.Info.Type;
            var processor = new PediatricApneaProcessor(_settings.ApneaDropRatio, _settings.MinimumNumberOfMissedBreaths,
                _settings.LongestDuration, _breathManager, new XpneaReferenceProcessor(preProcessor, stream.SamplingRate),
                stream.PositionToTime);
            processor.ApneaFound += _manager.OnApneaFound;
        }

        /// <summary>
        /// Mirrors the apnea wiring but uses the hypopnea drop ratio; the minimum number of missed
        /// breaths and the longest duration are the same settings for both processors.
        /// </summary>
        private void CreateAndWireHypopneaProcessor(IStream stream, XpneaInputProcessor preProcessor)
        {
            _manager.HypopneaSignalType = stream.Source.Info.Type;
            var processor = new PediatricHypopneaProcessor(_settings.HypopneaDropRatio, _settings.MinimumNumberOfMissedBreaths,
                _settings.LongestDuration, _breathManager, new XpneaReferenceProcessor(preProcessor, stream.SamplingRate),
                stream.PositionToTime);
            processor.HypopneaFound += _manager.OnHypopneaFound;
        }

        public override bool Initialize()
        {
            var success = false;

            // With both inputs present, the thermistor drives apnea detection and the flow drives
            // hypopnea detection, each through its own pre-processor.
            if (Streams.Contains(ThermistorInputType) && Streams.Contains(FlowInputType))
            {
                Streams.Open(ThermistorInputType);
                var thermistor = Streams[ThermistorInputType];
                _manager.ApneaInputType = ThermistorInputType;
                var thermistorPreProcessor = new XpneaInputProcessor(thermistor.Source.Info.SamplingRate);
                _signalsToProcessors[thermistor.Source.Info.Type] = new Processor(thermistor, thermistorPreProcessor);
                CreateAndWireApneaProcessor(thermistor, thermistorPreProcessor);

                Streams.Open(FlowInputType);
                var cannulaFlow = Streams[FlowInputType];
                _manager.HypopneaInputType = FlowInputType;
                var cannulaPreProcessor = new XpneaInputProcessor(cannulaFlow.Source.Info.SamplingRate);
                _signalsToProcessors[cannulaFlow.Source.Info.Type] = new Processor(cannulaFlow, cannulaPreProcessor);
                CreateAndWireHypopneaProcessor(cannulaFlow, cannulaPreProcessor);

                success = true;
            }
            else if (Streams.Contains(ThermistorInputType))
            {
                Streams.Open(ThermistorInputType);
                var thermistor = Streams[ThermistorInputType];
                _manager.ApneaInputType = ThermistorInputType;
                _manager.HypopneaInputType = ThermistorInputType;

                var thermistorPreProcessor = new XpneaInputProcessor(thermistor.Source.Info.SamplingRate);
                _signalsToProcessors[thermistor.Source.Info.Type] = new Processor(thermistor, thermistorPreProcessor);
                CreateAndWireApneaProcessor(thermistor, thermistorPreProcessor);
                CreateAndWireHypopneaProcessor(thermistor, thermistorPreProcessor);

                success = true;
            }
            else if (Streams.Contains(FlowInputType))
            {
                Streams.Open(FlowInputType);
                var cannulaFlow = Streams[FlowInputType];
                _manager.ApneaInputType = FlowInputType;
                _manager.HypopneaInputType = FlowInputType;
                var cannulaPreProcessor = new XpneaInputProcessor(cannulaFlow.Source.Info.SamplingRate);
                _signalsToProcessors[cannulaFlow.Source.Info.Type] = new Processor(cannulaFlow, cannulaPreProcessor);
                CreateAndWireApneaProcessor(cannulaFlow, cannulaPreProcessor);
                CreateAndWireHypopneaProcessor(cannulaFlow, cannulaPreProcessor);

                success = true;
            }

            // Session events are connected only when a stream was opened; with neither input
            // available, Initialize returns false and nothing is wired.
            if (success)
            {
                ConnectSessionEvents();
            }
            return success;
        }

        public override bool Process()
        {
            var completed = new List<SignalType>();

            // Finished signals are collected and removed after the loop, because removing from a
            // Dictionary while enumerating its keys throws InvalidOperationException.
            foreach (var signal in _signalsToProcessors.Keys)
            {
                if (_signalsToProcessors[signal].Process() == false)
                {
                    completed.Add(signal);
                }
            }

            foreach (var complete in completed)
            {
                _signalsToProcessors.Remove(complete);
            }

            // For example, with two streams where the thermistor ends first, later calls process
            // only the flow stream until it also ends and false is returned.
            return _signalsToProcessors.Count > 0;
        }

        public override void Finalizing()
        {
        }

        /// <summary>
        /// Looks up the entry by the event's signal type, so it relies on that type being one
        /// registered in Initialize; the position is cast to int.
        /// </summary>
        protected override void StartSession(object sender, StreamEventArgs args)
        {
            _signalsToProcessors[args.SignalType].PreProcessor.Initialize((int)args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _signalsToProcessors[args.SignalType].PreProcessor.Finalize((int)args.Position);
        }

        /// <summary>
        /// Pairs a stream with the pre-processor it feeds.
        /// </summary>
        private class Processor
        {
            public Processor(IStream stream, XpneaInputProcessor processor)
            {
                Stream = stream;
                PreProcessor = processor;
            }

            public IStream Stream { get; private set; }

            public XpneaInputProcessor PreProcessor { get; private set; }

            public bool Completed => Stream.IsAtEnd;

            /// <summary>
            /// Reads one block and feeds it if it is non-empty; on reaching the end it finalizes
            /// the pre-processor at the stream position and returns false, so the phase drops this
            /// entry.
            /// </summary>
            public bool Process()
            {
                var samples = Stream.Read();
                if (samples.Length > 0)
                {
                    PreProcessor.Process(samples);
                }

                if (Stream.IsAtEnd)
                {
                    PreProcessor.Finalize((int)Stream.Position);
                    return false;
                }
                
                return true;
            }
        }
    }
}
