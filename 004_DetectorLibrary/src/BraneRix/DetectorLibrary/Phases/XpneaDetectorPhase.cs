/*
 * Connects apnea and hypopnea detection to the thermistor and flow streams and feeds each opened
 * stream through its own XpneaInputProcessor. With both streams present, the thermistor drives
 * apnea detection and flow drives hypopnea detection; with only one, that stream drives both
 * through a single shared processor. The detectors report through XpneaManager handlers, which
 * also receive the chosen input and signal types, and the phase scores no markers itself. Process
 * keeps reading every stream input until it reports done. Session events are routed to the
 * processor for their signal type.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Settings;

namespace BraneRix.DetectorLibrary.Phases
{
    public partial class XpneaDetectorPhase : SignalAnalysisPhase
    {
        private readonly XpneaManager m_XpneaManager;
        private readonly XpneaSettings m_XpneaSettings;
        private readonly string m_FlowInputType;
        private readonly string m_ThermistorInputType;

        private sealed partial class StreamInput
        {
            private IStream m_Stream;
            private XpneaInputProcessor m_XpneaInputProcessor;

            /// <summary>
            /// Pairs an opened stream with the processor that receives its samples; Process drops
            /// the pair once its ProcessStream returns false.
            /// </summary>
            public StreamInput(
                IStream stream,
                XpneaInputProcessor processor)
            {
                Stream = stream;
                XpneaInputProcessor = processor;
            }
        }

        /// <summary>
        /// Keyed by the stream's source signal type; a second stream of the same type would replace
        /// the first entry.
        /// </summary>
        private Dictionary<SignalType, StreamInput> m_InputProcessorsBySignalType;

        public XpneaDetectorPhase(
            string flowInputType,
            string thermistorInputType,
            XpneaSettings settings,
            XpneaManager manager)
        {
            m_FlowInputType = flowInputType;
            m_ThermistorInputType = thermistorInputType;
            m_XpneaSettings = settings;
            m_XpneaManager = manager;
            m_InputProcessorsBySignalType = new Dictionary<SignalType, StreamInput>();
        }

        /// <summary>
        /// Records the signal type used for apneas and builds an XpneaDetector. It uses the apnea
        /// drop ratio, the shortest and longest event durations, a reference processor on top of
        /// inputProcessor and the stream's PositionToTime for turning indices into times.
        /// </summary>
        private void SetupApneaDetection(
            IStream activeSignalStream,
            XpneaInputProcessor inputProcessor)
        {
            m_XpneaManager.ApneaSignalType = activeSignalStream.Source.Info.Type;
            XpneaDetector apneaFinder = new XpneaDetector(
                                                      m_XpneaSettings.ApneaDropRatio,
                                                      m_XpneaSettings.ShortestApneaHypopneaDuration,
                                                      m_XpneaSettings.LongestApneaHypopneaDuration, 
                                                      new XpneaReferenceProcessor(inputProcessor, activeSignalStream.SamplingRate),
                                                      activeSignalStream.PositionToTime);
            // The detector is kept in no field; the apneas it finds are passed to
            // XpneaManager.OnApneaFound.
            apneaFinder.AddXpneaHandler(m_XpneaManager.OnApneaFound);
        }

        private void SetupHypopneaDetection(
            IStream activeSignalStream, 
            XpneaInputProcessor inputProcessor)
        {
            m_XpneaManager.HypopneaSignalType = activeSignalStream.Source.Info.Type;
            // Takes two drop ratios: the regular one and the one used when SpO2 is missing.
            DualThresholdXpneaDetector hypopneaFinder = new DualThresholdXpneaDetector(
                                                               m_XpneaSettings.HypopneaDropRatio,
                                                               m_XpneaSettings.HypopneaDropRatioWhenSpO2Missing,
                                                               m_XpneaSettings.ShortestApneaHypopneaDuration,
                                                               m_XpneaSettings.LongestApneaHypopneaDuration,
                                                               new XpneaReferenceProcessor(inputProcessor, activeSignalStream.SamplingRate), 
                                                               activeSignalStream.PositionToTime);
            // Linked mode sends hypopneas to OnHypopneaFound and, with stand-alone scoring on, the
            // secondary ones to OnHypopneasIncreasedDropFound. Unlinked mode sends them to
            // OnUnlinkedHypopneaFound, matching the branches in XpneaExpertPhase.Process.
            if (m_XpneaSettings.LinkHypopneasToDesats)
            {
                hypopneaFinder.AddPrimaryHandler(m_XpneaManager.OnHypopneaFound);
                if (m_XpneaSettings.ScoreHypopneasStandAlone)
                    hypopneaFinder.AddSecondaryHandler(m_XpneaManager.OnHypopneasIncreasedDropFound);
            }
            else
                hypopneaFinder.AddPrimaryHandler(m_XpneaManager.OnUnlinkedHypopneaFound);
        }

        public override bool Initialize()
        {
            bool success = false;
            // With both streams, each gets its own processor and its own detection role.
            if (Streams.Contains(m_ThermistorInputType) && Streams.Contains(m_FlowInputType))
            {
                Streams.Open(m_ThermistorInputType);
                var stream = Streams[m_ThermistorInputType];
                m_XpneaManager.ApneaInputType = m_ThermistorInputType;
                // This processor uses the source's sampling rate, while the reference processors
                // use the stream's SamplingRate.
                var processor = new XpneaInputProcessor(stream.Source.Info.SamplingRate);
                m_InputProcessorsBySignalType[stream.Source.Info.Type] = new StreamInput(stream, processor);
                SetupApneaDetection(stream, processor);

                Streams.Open(m_FlowInputType);
                var activeStream = Streams[m_FlowInputType];
                m_XpneaManager.HypopneaInputType = m_FlowInputType;
                var inputProcessor = new XpneaInputProcessor(activeStream.Source.Info.SamplingRate);
                m_InputProcessorsBySignalType[activeStream.Source.Info.Type] = new StreamInput(activeStream, inputProcessor);
                SetupHypopneaDetection(activeStream, inputProcessor);

                success = true;
            }
            else if (Streams.Contains(m_ThermistorInputType))
            {
                Streams.Open(m_ThermistorInputType);
                m_XpneaManager.ApneaInputType = m_ThermistorInputType;
                m_XpneaManager.HypopneaInputType = m_ThermistorInputType;

                var stream = Streams[m_ThermistorInputType];
                var processor = new XpneaInputProcessor(stream.Source.Info.SamplingRate);
                m_InputProcessorsBySignalType[stream.Source.Info.Type] = new StreamInput(stream, processor);
                SetupApneaDetection(stream, processor);
                // Both detectors wrap the same processor, each through its own
                // XpneaReferenceProcessor.
                SetupHypopneaDetection(stream, processor);

                success = true;
            }
            else if (Streams.Contains(m_FlowInputType))
            {
                Streams.Open(m_FlowInputType);
                m_XpneaManager.ApneaInputType = m_FlowInputType;
                m_XpneaManager.HypopneaInputType = m_FlowInputType;

                var stream = Streams[m_FlowInputType];
                var processor = new XpneaInputProcessor(stream.Source.Info.SamplingRate);
                m_InputProcessorsBySignalType[stream.Source.Info.Type] = new StreamInput(stream, processor);
                SetupApneaDetection(stream, processor);
                SetupHypopneaDetection(stream, processor);

                success = true;
            }
            // Session events are connected only when a stream was opened.
            if (success)
                ConnectSessionEvents();
            return success;
        }

        public override bool Process()
        {
            // Finished keys are collected and removed after the loop, because removing from a
            // Dictionary while enumerating its keys throws InvalidOperationException.
            List<SignalType> toRemove = new List<SignalType>();
            foreach (var key in m_InputProcessorsBySignalType.Keys)
            {
                bool successProcessing = m_InputProcessorsBySignalType[key].ProcessStream();
                if (!successProcessing)
                    toRemove.Add(key);
            }
            foreach (var key in toRemove)
            {
                m_InputProcessorsBySignalType.Remove(key);
            }
            // Stays true while any stream is still being read; a finished thermistor with flow
            // still going leaves one entry.
            return m_InputProcessorsBySignalType.Count > 0;
        }

        // Scores no markers itself.
        public override Expression ScoredMarkers { get { return null; } }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            // Expects an entry for args.SignalType; the Dictionary indexer throws
            // KeyNotFoundException for a type that was never added or has already been removed.
            m_InputProcessorsBySignalType[args.SignalType].XpneaInputProcessor.Initialize((int)args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            m_InputProcessorsBySignalType[args.SignalType].XpneaInputProcessor.Finalize((int)args.Position);
        }
    }
}
